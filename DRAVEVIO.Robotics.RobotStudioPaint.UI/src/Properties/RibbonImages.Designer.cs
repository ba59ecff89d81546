namespace DRAVEVIO.Robotics.RobotStudioPaint.UI.Properties {
    /// <summary>
    ///   Resursklass med stark typ för att till exempel hämta översatta strängar.
    /// </summary>
    // Klassen har genererats automatiskt av StronglyTypedResourceBuilder
    // -klass via ett verktyg som t.ex. ResGen eller Visual Studio.
    // För att lägga till eller ta bort en medlem måste du redigera .ResX-filen och sedan ominitiera ResGen
    // med flaggan /str eller kör VS-projektet.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class RibbonImages {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal RibbonImages() {
        }
        
        /// <summary>
        ///   Returnerar den cachelagrade ResourceManager-instans som används av den här klassen.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("DRAVEVIO.Robotics.RobotStudioPaint.UI.Properties.RibbonImages", typeof(RibbonImages).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Åsidosätter egenskapen CurrentUICulture för den aktuella tråden för alla
        ///   resursuppslagningar med hjälp av den här starkt typade resursklassen.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static System.Drawing.Bitmap activeProcedure {
            get {
                object obj = ResourceManager.GetObject("activeProcedure", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap anticlock {
            get {
                object obj = ResourceManager.GetObject("anticlock", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap AntiClockwise {
            get {
                object obj = ResourceManager.GetObject("AntiClockwise", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Associate_procedure2_16x16px {
            get {
                object obj = ResourceManager.GetObject("Associate_procedure2_16x16px", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap auto_paintstroke {
            get {
                object obj = ResourceManager.GetObject("auto_paintstroke", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Auto_path_stroke_16x16px {
            get {
                object obj = ResourceManager.GetObject("Auto_path_stroke_16x16px", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Auto_path_stroke_32x32px {
            get {
                object obj = ResourceManager.GetObject("Auto_path_stroke_32x32px", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap BrushEditor {
            get {
                object obj = ResourceManager.GetObject("BrushEditor", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap brushEditor32 {
            get {
                object obj = ResourceManager.GetObject("brushEditor32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap BrushSpecification {
            get {
                object obj = ResourceManager.GetObject("BrushSpecification", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap brushTableNew24 {
            get {
                object obj = ResourceManager.GetObject("brushTableNew24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap btnAddProfile_Image {
            get {
                object obj = ResourceManager.GetObject("btnAddProfile.Image", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap btnBack_Image {
            get {
                object obj = ResourceManager.GetObject("btnBack.Image", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap btnCopyProfile_Image {
            get {
                object obj = ResourceManager.GetObject("btnCopyProfile.Image", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap btnDeleteProfile_Image {
            get {
                object obj = ResourceManager.GetObject("btnDeleteProfile.Image", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap btnNext_Image {
            get {
                object obj = ResourceManager.GetObject("btnNext.Image", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Cancel {
            get {
                object obj = ResourceManager.GetObject("Cancel", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Cancel_Large {
            get {
                object obj = ResourceManager.GetObject("Cancel_Large", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap check {
            get {
                object obj = ResourceManager.GetObject("check", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap check_collisions16 {
            get {
                object obj = ResourceManager.GetObject("check_collisions16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap choose_default {
            get {
                object obj = ResourceManager.GetObject("choose_default", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ClippingCurveGrid {
            get {
                object obj = ResourceManager.GetObject("ClippingCurveGrid", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap clock {
            get {
                object obj = ResourceManager.GetObject("clock", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Clockwise {
            get {
                object obj = ResourceManager.GetObject("Clockwise", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Configure_16x16px {
            get {
                object obj = ResourceManager.GetObject("Configure_16x16px", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Configure_32x32px {
            get {
                object obj = ResourceManager.GetObject("Configure_32x32px", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Controller {
            get {
                object obj = ResourceManager.GetObject("Controller", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Controller_small {
            get {
                object obj = ResourceManager.GetObject("Controller_small", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ControllerSyncToStation_Large {
            get {
                object obj = ResourceManager.GetObject("ControllerSyncToStation_Large", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ControllerSyncToVC {
            get {
                object obj = ResourceManager.GetObject("ControllerSyncToVC", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Conveyor {
            get {
                object obj = ResourceManager.GetObject("Conveyor", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Conveyor_Reset {
            get {
                object obj = ResourceManager.GetObject("Conveyor_Reset", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Copy_Paint {
            get {
                object obj = ResourceManager.GetObject("Copy_Paint", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap create_panel16 {
            get {
                object obj = ResourceManager.GetObject("create_panel16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap CreatePaintStroke2 {
            get {
                object obj = ResourceManager.GetObject("CreatePaintStroke2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap CreatePanel_01 {
            get {
                object obj = ResourceManager.GetObject("CreatePanel_01", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Ctrl_Warning_16 {
            get {
                object obj = ResourceManager.GetObject("Ctrl_Warning_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap cuttingPlanes {
            get {
                object obj = ResourceManager.GetObject("cuttingPlanes", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap CuttingPlanes32 {
            get {
                object obj = ResourceManager.GetObject("CuttingPlanes32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap cuttiong_planes32 {
            get {
                object obj = ResourceManager.GetObject("cuttiong_planes32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap CycleTime {
            get {
                object obj = ResourceManager.GetObject("CycleTime", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap delete {
            get {
                object obj = ResourceManager.GetObject("delete", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap DeleteCreatePanel {
            get {
                object obj = ResourceManager.GetObject("DeleteCreatePanel", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Distribute {
            get {
                object obj = ResourceManager.GetObject("Distribute", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Distribution_Rule {
            get {
                object obj = ResourceManager.GetObject("Distribution_Rule", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Divide {
            get {
                object obj = ResourceManager.GetObject("Divide", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap divide16 {
            get {
                object obj = ResourceManager.GetObject("divide16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap document {
            get {
                object obj = ResourceManager.GetObject("document", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Edit_MapFile {
            get {
                object obj = ResourceManager.GetObject("Edit_MapFile", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Edit_Panel_16x16px {
            get {
                object obj = ResourceManager.GetObject("Edit_Panel_16x16px", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Enhanced_IRB_5400_12___The_better_one {
            get {
                object obj = ResourceManager.GetObject("Enhanced_IRB_5400_12___The_better_one", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Erase_Panel_16x16px {
            get {
                object obj = ResourceManager.GetObject("Erase_Panel_16x16px", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Error {
            get {
                object obj = ResourceManager.GetObject("Error", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Event_Validity_16x16px {
            get {
                object obj = ResourceManager.GetObject("Event_Validity_16x16px", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Event_Validity_32x32px {
            get {
                object obj = ResourceManager.GetObject("Event_Validity_32x32px", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ExecuteBatch {
            get {
                object obj = ResourceManager.GetObject("ExecuteBatch", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap extract16 {
            get {
                object obj = ResourceManager.GetObject("extract16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap extrudeBody {
            get {
                object obj = ResourceManager.GetObject("extrudeBody", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ExtrudeBody32 {
            get {
                object obj = ResourceManager.GetObject("ExtrudeBody32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Flip {
            get {
                object obj = ResourceManager.GetObject("Flip", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap floppy_disk32 {
            get {
                object obj = ResourceManager.GetObject("floppy_disk32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Folder {
            get {
                object obj = ResourceManager.GetObject("Folder", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap forbidden {
            get {
                object obj = ResourceManager.GetObject("forbidden", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Freehand {
            get {
                object obj = ResourceManager.GetObject("Freehand", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Freehand32 {
            get {
                object obj = ResourceManager.GetObject("Freehand32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap full_simulation32 {
            get {
                object obj = ResourceManager.GetObject("full_simulation32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap hide16 {
            get {
                object obj = ResourceManager.GetObject("hide16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap importworkpiece {
            get {
                object obj = ResourceManager.GetObject("importworkpiece", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap info {
            get {
                object obj = ResourceManager.GetObject("info", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap information2 {
            get {
                object obj = ResourceManager.GetObject("information2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap insertEvent16 {
            get {
                object obj = ResourceManager.GetObject("insertEvent16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap insertEvent32 {
            get {
                object obj = ResourceManager.GetObject("insertEvent32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap InsertSetBrush {
            get {
                object obj = ResourceManager.GetObject("InsertSetBrush", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap InstructionLinearFeature {
            get {
                object obj = ResourceManager.GetObject("InstructionLinearFeature", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap IPScalibrate {
            get {
                object obj = ResourceManager.GetObject("IPScalibrate", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap JobQ {
            get {
                object obj = ResourceManager.GetObject("JobQ", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap load_program32 {
            get {
                object obj = ResourceManager.GetObject("load_program32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap location {
            get {
                object obj = ResourceManager.GetObject("location", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Map_to_online_controller_32x32px {
            get {
                object obj = ResourceManager.GetObject("Map_to_online_controller_32x32px", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap masks24 {
            get {
                object obj = ResourceManager.GetObject("masks24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap measure_paint {
            get {
                object obj = ResourceManager.GetObject("measure_paint", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap merge16 {
            get {
                object obj = ResourceManager.GetObject("merge16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap MergePanel {
            get {
                object obj = ResourceManager.GetObject("MergePanel", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap MergePanel16 {
            get {
                object obj = ResourceManager.GetObject("MergePanel16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap move_to_workpiece16 {
            get {
                object obj = ResourceManager.GetObject("move_to_workpiece16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap moveDown {
            get {
                object obj = ResourceManager.GetObject("moveDown", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap MoveInstructionToPath_Large {
            get {
                object obj = ResourceManager.GetObject("MoveInstructionToPath_Large", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap MoveToWorkpiece {
            get {
                object obj = ResourceManager.GetObject("MoveToWorkpiece", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap MoveToWorkpiece16 {
            get {
                object obj = ResourceManager.GetObject("MoveToWorkpiece16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap moveUp {
            get {
                object obj = ResourceManager.GetObject("moveUp", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap New {
            get {
                object obj = ResourceManager.GetObject("New", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap New_Panel_16x16px {
            get {
                object obj = ResourceManager.GetObject("New_Panel_16x16px", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap New_Panel_32x32px {
            get {
                object obj = ResourceManager.GetObject("New_Panel_32x32px", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap new_program32 {
            get {
                object obj = ResourceManager.GetObject("new_program32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap NewBatchList {
            get {
                object obj = ResourceManager.GetObject("NewBatchList", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap NewBatchList_Small {
            get {
                object obj = ResourceManager.GetObject("NewBatchList_Small", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap OK {
            get {
                object obj = ResourceManager.GetObject("OK", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Open {
            get {
                object obj = ResourceManager.GetObject("Open", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap OpenBatchList {
            get {
                object obj = ResourceManager.GetObject("OpenBatchList", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap paint_controller_off16 {
            get {
                object obj = ResourceManager.GetObject("paint_controller_off16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap paint_controller_off32 {
            get {
                object obj = ResourceManager.GetObject("paint_controller_off32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap paint_controller_on32 {
            get {
                object obj = ResourceManager.GetObject("paint_controller_on32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap PaintApplicator07 {
            get {
                object obj = ResourceManager.GetObject("PaintApplicator07", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap PaintStroke1 {
            get {
                object obj = ResourceManager.GetObject("PaintStroke1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap PaintStroke32 {
            get {
                object obj = ResourceManager.GetObject("PaintStroke32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Panel_16x16px {
            get {
                object obj = ResourceManager.GetObject("Panel_16x16px", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap panel_delete {
            get {
                object obj = ResourceManager.GetObject("panel_delete", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap panel_edit {
            get {
                object obj = ResourceManager.GetObject("panel_edit", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap panel_invisible {
            get {
                object obj = ResourceManager.GetObject("panel_invisible", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap PanelArea_03 {
            get {
                object obj = ResourceManager.GetObject("PanelArea_03", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap part {
            get {
                object obj = ResourceManager.GetObject("part", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Paste_Paint {
            get {
                object obj = ResourceManager.GetObject("Paste_Paint", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Path_Parameters_16x16px {
            get {
                object obj = ResourceManager.GetObject("Path_Parameters_16x16px", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Path_Parameters_32x32px {
            get {
                object obj = ResourceManager.GetObject("Path_Parameters_32x32px", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap PathSimulation {
            get {
                object obj = ResourceManager.GetObject("PathSimulation", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap PauseBatch {
            get {
                object obj = ResourceManager.GetObject("PauseBatch", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap picPaintDeposition_Image {
            get {
                object obj = ResourceManager.GetObject("picPaintDeposition.Image", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Preferences2 {
            get {
                object obj = ResourceManager.GetObject("Preferences2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Procedure {
            get {
                object obj = ResourceManager.GetObject("Procedure", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap process_workobject {
            get {
                object obj = ResourceManager.GetObject("process_workobject", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ProcExecutionSequence {
            get {
                object obj = ResourceManager.GetObject("ProcExecutionSequence", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ProgPointer {
            get {
                object obj = ResourceManager.GetObject("ProgPointer", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ProgramInTask {
            get {
                object obj = ResourceManager.GetObject("ProgramInTask", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap properties32 {
            get {
                object obj = ResourceManager.GetObject("properties32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap RapidProcedure {
            get {
                object obj = ResourceManager.GetObject("RapidProcedure", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap RapidProcedureCall {
            get {
                object obj = ResourceManager.GetObject("RapidProcedureCall", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap RapidProcedureInvisible {
            get {
                object obj = ResourceManager.GetObject("RapidProcedureInvisible", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap RapidTask {
            get {
                object obj = ResourceManager.GetObject("RapidTask", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap rbn32_generalhelp {
            get {
                object obj = ResourceManager.GetObject("rbn32_generalhelp", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap reachability16 {
            get {
                object obj = ResourceManager.GetObject("reachability16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap reachability32 {
            get {
                object obj = ResourceManager.GetObject("reachability32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ReachableWithOtherConfiguration {
            get {
                object obj = ResourceManager.GetObject("ReachableWithOtherConfiguration", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap RegularPainting {
            get {
                object obj = ResourceManager.GetObject("RegularPainting", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Reset {
            get {
                object obj = ResourceManager.GetObject("Reset", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Resume {
            get {
                object obj = ResourceManager.GetObject("Resume", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ResumeBatch {
            get {
                object obj = ResourceManager.GetObject("ResumeBatch", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Robot {
            get {
                object obj = ResourceManager.GetObject("Robot", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap RsActionInstruction {
            get {
                object obj = ResourceManager.GetObject("RsActionInstruction", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap rsflip180 {
            get {
                object obj = ResourceManager.GetObject("rsflip180", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap rsInstradd {
            get {
                object obj = ResourceManager.GetObject("rsInstradd", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap RsMoveInstructionC {
            get {
                object obj = ResourceManager.GetObject("RsMoveInstructionC", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap RsMoveInstructionJ {
            get {
                object obj = ResourceManager.GetObject("RsMoveInstructionJ", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap RsMoveInstructionL {
            get {
                object obj = ResourceManager.GetObject("RsMoveInstructionL", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap rsPaintStrokeDel {
            get {
                object obj = ResourceManager.GetObject("rsPaintStrokeDel", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap rsPaintstrokeInsert {
            get {
                object obj = ResourceManager.GetObject("rsPaintstrokeInsert", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap rsPaintstrokModify {
            get {
                object obj = ResourceManager.GetObject("rsPaintstrokModify", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap RsPathProcedureCall {
            get {
                object obj = ResourceManager.GetObject("RsPathProcedureCall", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap rsSyncToVC {
            get {
                object obj = ResourceManager.GetObject("rsSyncToVC", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap RsWorkObject {
            get {
                object obj = ResourceManager.GetObject("RsWorkObject", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap save_program32 {
            get {
                object obj = ResourceManager.GetObject("save_program32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap SaveBatchList {
            get {
                object obj = ResourceManager.GetObject("SaveBatchList", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap select {
            get {
                object obj = ResourceManager.GetObject("select", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap select_from_station16 {
            get {
                object obj = ResourceManager.GetObject("select_from_station16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap SelectFromStation {
            get {
                object obj = ResourceManager.GetObject("SelectFromStation", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap show16 {
            get {
                object obj = ResourceManager.GetObject("show16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap show32 {
            get {
                object obj = ResourceManager.GetObject("show32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ShowHidePS {
            get {
                object obj = ResourceManager.GetObject("ShowHidePS", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap spray_gun_angle {
            get {
                object obj = ResourceManager.GetObject("spray_gun_angle", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap SprayPatternImage {
            get {
                object obj = ResourceManager.GetObject("SprayPatternImage", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap stayonNew1 {
            get {
                object obj = ResourceManager.GetObject("stayonNew1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Stop {
            get {
                object obj = ResourceManager.GetObject("Stop", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Target {
            get {
                object obj = ResourceManager.GetObject("Target", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap transfer32 {
            get {
                object obj = ResourceManager.GetObject("transfer32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap TrigError {
            get {
                object obj = ResourceManager.GetObject("TrigError", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap TrigError16 {
            get {
                object obj = ResourceManager.GetObject("TrigError16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Unavailable {
            get {
                object obj = ResourceManager.GetObject("Unavailable", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap vc_connected_to_rc_32 {
            get {
                object obj = ResourceManager.GetObject("vc_connected_to_rc_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap vc_connected_to_rc_8 {
            get {
                object obj = ResourceManager.GetObject("vc_connected_to_rc_8", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap vc_disconnected_from_rc32 {
            get {
                object obj = ResourceManager.GetObject("vc_disconnected_from_rc32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap vc_error32 {
            get {
                object obj = ResourceManager.GetObject("vc_error32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap vc_start_up32 {
            get {
                object obj = ResourceManager.GetObject("vc_start_up32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Warning {
            get {
                object obj = ResourceManager.GetObject("Warning", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Workpiece_16x16px {
            get {
                object obj = ResourceManager.GetObject("Workpiece_16x16px", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
