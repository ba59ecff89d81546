namespace DRAVEVIO.Robotics.RobotStudioPaint.UI.Properties {
    #pragma warning disable 1591

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
        internal class Resources {

            private static global::System.Resources.ResourceManager resourceMan;

            private static global::System.Globalization.CultureInfo resourceCulture;

            [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
            internal Resources() {
            }

            /// <summary>
            ///   Returns the cached ResourceManager instance used by this class.
            /// </summary>
            [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
            internal static global::System.Resources.ResourceManager ResourceManager {
                get {
                    if (object.ReferenceEquals(resourceMan, null)) {
                        global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("DRAVEVIO.Robotics.RobotStudioPaint.UI.Properties.Resources", typeof(Resources).Assembly);
                        resourceMan = temp;
                    }
                    return resourceMan;
                }
            }

            /// <summary>
            ///   Overrides the current thread's CurrentUICulture property for all
            ///   resource lookups using this strongly typed resource class.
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

            /// <summary>
            ///   Looks up a localized resource of type System.Drawing.Bitmap.
            /// </summary>
            internal static global::System.Drawing.Bitmap _lock {
                get {
                    object obj = ResourceManager.GetObject("_lock", resourceCulture);
                    return ((global::System.Drawing.Bitmap)(obj));
                }
            }

            /// <summary>
            ///   Looks up a localized resource of type System.Drawing.Bitmap.
            /// </summary>
            internal static global::System.Drawing.Bitmap active_controller {
                get {
                    object obj = ResourceManager.GetObject("active_controller", resourceCulture);
                    return ((global::System.Drawing.Bitmap)(obj));
                }
            }

            /// <summary>
            ///   Looks up a localized resource of type System.Drawing.Bitmap.
            /// </summary>
            internal static global::System.Drawing.Bitmap Body {
                get {
                    object obj = ResourceManager.GetObject("Body", resourceCulture);
                    return ((global::System.Drawing.Bitmap)(obj));
                }
            }

            /// <summary>
            ///   Looks up a localized resource of type System.Drawing.Bitmap.
            /// </summary>
            internal static global::System.Drawing.Bitmap check {
                get {
                    object obj = ResourceManager.GetObject("check", resourceCulture);
                    return ((global::System.Drawing.Bitmap)(obj));
                }
            }

            /// <summary>
            ///   Looks up a localized resource of type System.Drawing.Bitmap.
            /// </summary>
            internal static global::System.Drawing.Bitmap Choose_Default_16 {
                get {
                    object obj = ResourceManager.GetObject("Choose_Default_16", resourceCulture);
                    return ((global::System.Drawing.Bitmap)(obj));
                }
            }

            /// <summary>
            ///   Looks up a localized resource of type System.Drawing.Bitmap.
            /// </summary>
            internal static global::System.Drawing.Bitmap clear {
                get {
                    object obj = ResourceManager.GetObject("clear", resourceCulture);
                    return ((global::System.Drawing.Bitmap)(obj));
                }
            }

            /// <summary>
            ///   Looks up a localized resource of type System.Drawing.Bitmap.
            /// </summary>
            internal static global::System.Drawing.Bitmap Configure {
                get {
                    object obj = ResourceManager.GetObject("Configure", resourceCulture);
                    return ((global::System.Drawing.Bitmap)(obj));
                }
            }

            /// <summary>
            ///   Looks up a localized resource of type System.Drawing.Bitmap.
            /// </summary>
            internal static global::System.Drawing.Bitmap Controller {
                get {
                    object obj = ResourceManager.GetObject("Controller", resourceCulture);
                    return ((global::System.Drawing.Bitmap)(obj));
                }
            }

            /// <summary>
            ///   Looks up a localized resource of type System.Drawing.Bitmap.
            /// </summary>
            internal static global::System.Drawing.Bitmap controller_down {
                get {
                    object obj = ResourceManager.GetObject("controller_down", resourceCulture);
                    return ((global::System.Drawing.Bitmap)(obj));
                }
            }

            /// <summary>
            ///   Looks up a localized resource of type System.Drawing.Bitmap.
            /// </summary>
            internal static global::System.Drawing.Bitmap CreateComponentGroup {
                get {
                    object obj = ResourceManager.GetObject("CreateComponentGroup", resourceCulture);
                    return ((global::System.Drawing.Bitmap)(obj));
                }
            }

            /// <summary>
            ///   Looks up a localized resource of type System.Drawing.Bitmap.
            /// </summary>
            internal static global::System.Drawing.Bitmap CreateComponentGroup_Invisible {
                get {
                    object obj = ResourceManager.GetObject("CreateComponentGroup_Invisible", resourceCulture);
                    return ((global::System.Drawing.Bitmap)(obj));
                }
            }

            /// <summary>
            ///   Looks up a localized resource of type System.Drawing.Bitmap.
            /// </summary>
            internal static global::System.Drawing.Bitmap CreateComponentGroup_Save {
                get {
                    object obj = ResourceManager.GetObject("CreateComponentGroup_Save", resourceCulture);
                    return ((global::System.Drawing.Bitmap)(obj));
                }
            }

            /// <summary>
            ///   Looks up a localized resource of type System.Drawing.Bitmap.
            /// </summary>
            internal static global::System.Drawing.Bitmap CreateEmptyPart {
                get {
                    object obj = ResourceManager.GetObject("CreateEmptyPart", resourceCulture);
                    return ((global::System.Drawing.Bitmap)(obj));
                }
            }

            /// <summary>
            ///   Looks up a localized resource of type System.Drawing.Bitmap.
            /// </summary>
            internal static global::System.Drawing.Bitmap Distribute {
                get {
                    object obj = ResourceManager.GetObject("Distribute", resourceCulture);
                    return ((global::System.Drawing.Bitmap)(obj));
                }
            }

            /// <summary>
            ///   Looks up a localized resource of type System.Drawing.Bitmap.
            /// </summary>
            internal static global::System.Drawing.Bitmap DocumentText {
                get {
                    object obj = ResourceManager.GetObject("DocumentText", resourceCulture);
                    return ((global::System.Drawing.Bitmap)(obj));
                }
            }

            /// <summary>
            ///   Looks up a localized resource of type System.Drawing.Bitmap.
            /// </summary>
            internal static global::System.Drawing.Bitmap DocumentTextEdit {
                get {
                    object obj = ResourceManager.GetObject("DocumentTextEdit", resourceCulture);
                    return ((global::System.Drawing.Bitmap)(obj));
                }
            }

            /// <summary>
            ///   Looks up a localized resource of type System.Drawing.Bitmap.
            /// </summary>
            internal static global::System.Drawing.Bitmap DocumentTextError {
                get {
                    object obj = ResourceManager.GetObject("DocumentTextError", resourceCulture);
                    return ((global::System.Drawing.Bitmap)(obj));
                }
            }

            /// <summary>
            ///   Looks up a localized resource of type System.Drawing.Bitmap.
            /// </summary>
            internal static global::System.Drawing.Bitmap DocumentTextNew {
                get {
                    object obj = ResourceManager.GetObject("DocumentTextNew", resourceCulture);
                    return ((global::System.Drawing.Bitmap)(obj));
                }
            }

            /// <summary>
            ///   Looks up a localized resource of type System.Drawing.Bitmap.
            /// </summary>
            internal static global::System.Drawing.Bitmap edge2 {
                get {
                    object obj = ResourceManager.GetObject("edge2", resourceCulture);
                    return ((global::System.Drawing.Bitmap)(obj));
                }
            }

            /// <summary>
            ///   Looks up a localized resource of type System.Drawing.Bitmap.
            /// </summary>
            internal static global::System.Drawing.Bitmap EditRename {
                get {
                    object obj = ResourceManager.GetObject("EditRename", resourceCulture);
                    return ((global::System.Drawing.Bitmap)(obj));
                }
            }

            /// <summary>
            ///   Looks up a localized resource of type System.Drawing.Bitmap.
            /// </summary>
            internal static global::System.Drawing.Bitmap elements_selection {
                get {
                    object obj = ResourceManager.GetObject("elements_selection", resourceCulture);
                    return ((global::System.Drawing.Bitmap)(obj));
                }
            }

            /// <summary>
            ///   Looks up a localized resource of type System.Drawing.Bitmap.
            /// </summary>
            internal static global::System.Drawing.Bitmap eye {
                get {
                    object obj = ResourceManager.GetObject("eye", resourceCulture);
                    return ((global::System.Drawing.Bitmap)(obj));
                }
            }

            /// <summary>
            ///   Looks up a localized resource of type System.Drawing.Bitmap.
            /// </summary>
            internal static global::System.Drawing.Bitmap Face {
                get {
                    object obj = ResourceManager.GetObject("Face", resourceCulture);
                    return ((global::System.Drawing.Bitmap)(obj));
                }
            }

            /// <summary>
            ///   Looks up a localized resource of type System.Drawing.Bitmap.
            /// </summary>
            internal static global::System.Drawing.Bitmap help2 {
                get {
                    object obj = ResourceManager.GetObject("help2", resourceCulture);
                    return ((global::System.Drawing.Bitmap)(obj));
                }
            }

            /// <summary>
            ///   Looks up a localized resource of type System.Drawing.Bitmap.
            /// </summary>
            internal static global::System.Drawing.Bitmap hiddenEye {
                get {
                    object obj = ResourceManager.GetObject("hiddenEye", resourceCulture);
                    return ((global::System.Drawing.Bitmap)(obj));
                }
            }

            /// <summary>
            ///   Looks up a localized resource of type System.Drawing.Bitmap.
            /// </summary>
            internal static global::System.Drawing.Bitmap hiddenPaths {
                get {
                    object obj = ResourceManager.GetObject("hiddenPaths", resourceCulture);
                    return ((global::System.Drawing.Bitmap)(obj));
                }
            }

            /// <summary>
            ///   Looks up a localized resource of type System.Drawing.Bitmap.
            /// </summary>
            internal static global::System.Drawing.Bitmap information {
                get {
                    object obj = ResourceManager.GetObject("information", resourceCulture);
                    return ((global::System.Drawing.Bitmap)(obj));
                }
            }

            /// <summary>
            ///   Looks up a localized resource of type System.Drawing.Bitmap.
            /// </summary>
            internal static global::System.Drawing.Bitmap InstructionLinear {
                get {
                    object obj = ResourceManager.GetObject("InstructionLinear", resourceCulture);
                    return ((global::System.Drawing.Bitmap)(obj));
                }
            }

            /// <summary>
            ///   Looks up a localized resource of type System.Drawing.Bitmap.
            /// </summary>
            internal static global::System.Drawing.Bitmap LoggedIn {
                get {
                    object obj = ResourceManager.GetObject("LoggedIn", resourceCulture);
                    return ((global::System.Drawing.Bitmap)(obj));
                }
            }

            /// <summary>
            ///   Looks up a localized resource of type System.Drawing.Bitmap.
            /// </summary>
            internal static global::System.Drawing.Bitmap MoveToWorkpiece {
                get {
                    object obj = ResourceManager.GetObject("MoveToWorkpiece", resourceCulture);
                    return ((global::System.Drawing.Bitmap)(obj));
                }
            }

            /// <summary>
            ///   Looks up a localized resource of type System.Drawing.Bitmap.
            /// </summary>
            internal static global::System.Drawing.Bitmap NodeStrokeImage {
                get {
                    object obj = ResourceManager.GetObject("NodeStrokeImage", resourceCulture);
                    return ((global::System.Drawing.Bitmap)(obj));
                }
            }

            /// <summary>
            ///   Looks up a localized resource of type System.Drawing.Bitmap.
            /// </summary>
            internal static global::System.Drawing.Bitmap paint_controller_disconnected16 {
                get {
                    object obj = ResourceManager.GetObject("paint_controller_disconnected16", resourceCulture);
                    return ((global::System.Drawing.Bitmap)(obj));
                }
            }

            /// <summary>
            ///   Looks up a localized resource of type System.Drawing.Bitmap.
            /// </summary>
            internal static global::System.Drawing.Bitmap paint_controller_on16 {
                get {
                    object obj = ResourceManager.GetObject("paint_controller_on16", resourceCulture);
                    return ((global::System.Drawing.Bitmap)(obj));
                }
            }

            /// <summary>
            ///   Looks up a localized resource of type System.Drawing.Bitmap.
            /// </summary>
            internal static global::System.Drawing.Bitmap Panel_directions {
                get {
                    object obj = ResourceManager.GetObject("Panel_directions", resourceCulture);
                    return ((global::System.Drawing.Bitmap)(obj));
                }
            }

            /// <summary>
            ///   Looks up a localized resource of type System.Drawing.Bitmap.
            /// </summary>
            internal static global::System.Drawing.Bitmap path {
                get {
                    object obj = ResourceManager.GetObject("path", resourceCulture);
                    return ((global::System.Drawing.Bitmap)(obj));
                }
            }

            /// <summary>
            ///   Looks up a localized resource of type System.Drawing.Bitmap.
            /// </summary>
            internal static global::System.Drawing.Bitmap RapidModule_Invisible {
                get {
                    object obj = ResourceManager.GetObject("RapidModule_Invisible", resourceCulture);
                    return ((global::System.Drawing.Bitmap)(obj));
                }
            }

            /// <summary>
            ///   Looks up a localized resource of type System.Drawing.Bitmap.
            /// </summary>
            internal static global::System.Drawing.Bitmap RapidModuleProgram {
                get {
                    object obj = ResourceManager.GetObject("RapidModuleProgram", resourceCulture);
                    return ((global::System.Drawing.Bitmap)(obj));
                }
            }

            /// <summary>
            ///   Looks up a localized resource of type System.Drawing.Bitmap.
            /// </summary>
            internal static global::System.Drawing.Bitmap RapidModuleProgram_add {
                get {
                    object obj = ResourceManager.GetObject("RapidModuleProgram_add", resourceCulture);
                    return ((global::System.Drawing.Bitmap)(obj));
                }
            }

            /// <summary>
            ///   Looks up a localized resource of type System.Drawing.Bitmap.
            /// </summary>
            internal static global::System.Drawing.Bitmap RapidModuleProgram_delete {
                get {
                    object obj = ResourceManager.GetObject("RapidModuleProgram_delete", resourceCulture);
                    return ((global::System.Drawing.Bitmap)(obj));
                }
            }

            /// <summary>
            ///   Looks up a localized resource of type System.Drawing.Bitmap.
            /// </summary>
            internal static global::System.Drawing.Bitmap RapidModuleProgram_edit {
                get {
                    object obj = ResourceManager.GetObject("RapidModuleProgram_edit", resourceCulture);
                    return ((global::System.Drawing.Bitmap)(obj));
                }
            }

            /// <summary>
            ///   Looks up a localized resource of type System.Drawing.Bitmap.
            /// </summary>
            internal static global::System.Drawing.Bitmap Record_Start {
                get {
                    object obj = ResourceManager.GetObject("Record_Start", resourceCulture);
                    return ((global::System.Drawing.Bitmap)(obj));
                }
            }

            /// <summary>
            ///   Looks up a localized resource of type System.Drawing.Bitmap.
            /// </summary>
            internal static global::System.Drawing.Bitmap Record_Stop {
                get {
                    object obj = ResourceManager.GetObject("Record_Stop", resourceCulture);
                    return ((global::System.Drawing.Bitmap)(obj));
                }
            }

            /// <summary>
            ///   Looks up a localized resource of type System.Drawing.Bitmap.
            /// </summary>
            internal static global::System.Drawing.Bitmap refresh {
                get {
                    object obj = ResourceManager.GetObject("refresh", resourceCulture);
                    return ((global::System.Drawing.Bitmap)(obj));
                }
            }

            /// <summary>
            ///   Looks up a localized resource of type System.Drawing.Bitmap.
            /// </summary>
            internal static global::System.Drawing.Bitmap RobbiCopy {
                get {
                    object obj = ResourceManager.GetObject("RobbiCopy", resourceCulture);
                    return ((global::System.Drawing.Bitmap)(obj));
                }
            }

            /// <summary>
            ///   Looks up a localized resource of type System.Drawing.Bitmap.
            /// </summary>
            internal static global::System.Drawing.Bitmap RobbiGlow {
                get {
                    object obj = ResourceManager.GetObject("RobbiGlow", resourceCulture);
                    return ((global::System.Drawing.Bitmap)(obj));
                }
            }

            /// <summary>
            ///   Looks up a localized resource of type System.Drawing.Bitmap.
            /// </summary>
            internal static global::System.Drawing.Bitmap RobbiMirror {
                get {
                    object obj = ResourceManager.GetObject("RobbiMirror", resourceCulture);
                    return ((global::System.Drawing.Bitmap)(obj));
                }
            }

            /// <summary>
            ///   Looks up a localized resource of type System.Drawing.Bitmap.
            /// </summary>
            internal static global::System.Drawing.Bitmap Rs_Part {
                get {
                    object obj = ResourceManager.GetObject("Rs_Part", resourceCulture);
                    return ((global::System.Drawing.Bitmap)(obj));
                }
            }

            /// <summary>
            ///   Looks up a localized resource of type System.Drawing.Bitmap.
            /// </summary>
            internal static global::System.Drawing.Bitmap RsActionInstruction_error {
                get {
                    object obj = ResourceManager.GetObject("RsActionInstruction_error", resourceCulture);
                    return ((global::System.Drawing.Bitmap)(obj));
                }
            }

            /// <summary>
            ///   Looks up a localized resource of type System.Drawing.Bitmap.
            /// </summary>
            internal static global::System.Drawing.Bitmap RsActionInstruction_Invisible {
                get {
                    object obj = ResourceManager.GetObject("RsActionInstruction_Invisible", resourceCulture);
                    return ((global::System.Drawing.Bitmap)(obj));
                }
            }

            /// <summary>
            ///   Looks up a localized resource of type System.Drawing.Bitmap.
            /// </summary>
            internal static global::System.Drawing.Bitmap RsActionInstruction_warning {
                get {
                    object obj = ResourceManager.GetObject("RsActionInstruction_warning", resourceCulture);
                    return ((global::System.Drawing.Bitmap)(obj));
                }
            }

            /// <summary>
            ///   Looks up a localized resource of type System.Drawing.Bitmap.
            /// </summary>
            internal static global::System.Drawing.Bitmap RsActionInstructionError_Invisible {
                get {
                    object obj = ResourceManager.GetObject("RsActionInstructionError_Invisible", resourceCulture);
                    return ((global::System.Drawing.Bitmap)(obj));
                }
            }

            /// <summary>
            ///   Looks up a localized resource of type System.Drawing.Bitmap.
            /// </summary>
            internal static global::System.Drawing.Bitmap RsActionInstructionWarning_Invisible {
                get {
                    object obj = ResourceManager.GetObject("RsActionInstructionWarning_Invisible", resourceCulture);
                    return ((global::System.Drawing.Bitmap)(obj));
                }
            }

            /// <summary>
            ///   Looks up a localized resource of type System.Drawing.Bitmap.
            /// </summary>
            internal static global::System.Drawing.Bitmap RsJointTarget {
                get {
                    object obj = ResourceManager.GetObject("RsJointTarget", resourceCulture);
                    return ((global::System.Drawing.Bitmap)(obj));
                }
            }

            /// <summary>
            ///   Looks up a localized resource of type System.Drawing.Bitmap.
            /// </summary>
            internal static global::System.Drawing.Bitmap RsJointTarget_Invisible {
                get {
                    object obj = ResourceManager.GetObject("RsJointTarget_Invisible", resourceCulture);
                    return ((global::System.Drawing.Bitmap)(obj));
                }
            }

            /// <summary>
            ///   Looks up a localized resource of type System.Drawing.Bitmap.
            /// </summary>
            internal static global::System.Drawing.Bitmap RsMoveInstructionC_Invisible {
                get {
                    object obj = ResourceManager.GetObject("RsMoveInstructionC_Invisible", resourceCulture);
                    return ((global::System.Drawing.Bitmap)(obj));
                }
            }

            /// <summary>
            ///   Looks up a localized resource of type System.Drawing.Bitmap.
            /// </summary>
            internal static global::System.Drawing.Bitmap RsMoveInstructionJ_Invisible {
                get {
                    object obj = ResourceManager.GetObject("RsMoveInstructionJ_Invisible", resourceCulture);
                    return ((global::System.Drawing.Bitmap)(obj));
                }
            }

            /// <summary>
            ///   Looks up a localized resource of type System.Drawing.Bitmap.
            /// </summary>
            internal static global::System.Drawing.Bitmap RsMoveInstructionL_Invisible {
                get {
                    object obj = ResourceManager.GetObject("RsMoveInstructionL_Invisible", resourceCulture);
                    return ((global::System.Drawing.Bitmap)(obj));
                }
            }

            /// <summary>
            ///   Looks up a localized resource of type System.Drawing.Bitmap.
            /// </summary>
            internal static global::System.Drawing.Bitmap RsPathProcedure {
                get {
                    object obj = ResourceManager.GetObject("RsPathProcedure", resourceCulture);
                    return ((global::System.Drawing.Bitmap)(obj));
                }
            }

            /// <summary>
            ///   Looks up a localized resource of type System.Drawing.Bitmap.
            /// </summary>
            internal static global::System.Drawing.Bitmap RsPathProcedure_Invisible {
                get {
                    object obj = ResourceManager.GetObject("RsPathProcedure_Invisible", resourceCulture);
                    return ((global::System.Drawing.Bitmap)(obj));
                }
            }

            /// <summary>
            ///   Looks up a localized resource of type System.Drawing.Bitmap.
            /// </summary>
            internal static global::System.Drawing.Bitmap RsTarget {
                get {
                    object obj = ResourceManager.GetObject("RsTarget", resourceCulture);
                    return ((global::System.Drawing.Bitmap)(obj));
                }
            }

            /// <summary>
            ///   Looks up a localized resource of type System.Drawing.Bitmap.
            /// </summary>
            internal static global::System.Drawing.Bitmap RsTarget_Invisible {
                get {
                    object obj = ResourceManager.GetObject("RsTarget_Invisible", resourceCulture);
                    return ((global::System.Drawing.Bitmap)(obj));
                }
            }

            /// <summary>
            ///   Looks up a localized resource of type System.Drawing.Bitmap.
            /// </summary>
            internal static global::System.Drawing.Bitmap RsTask {
                get {
                    object obj = ResourceManager.GetObject("RsTask", resourceCulture);
                    return ((global::System.Drawing.Bitmap)(obj));
                }
            }

            /// <summary>
            ///   Looks up a localized resource of type System.Drawing.Bitmap.
            /// </summary>
            internal static global::System.Drawing.Bitmap RsTask_Invisible {
                get {
                    object obj = ResourceManager.GetObject("RsTask_Invisible", resourceCulture);
                    return ((global::System.Drawing.Bitmap)(obj));
                }
            }

            /// <summary>
            ///   Looks up a localized resource of type System.Drawing.Bitmap.
            /// </summary>
            internal static global::System.Drawing.Bitmap Setup {
                get {
                    object obj = ResourceManager.GetObject("Setup", resourceCulture);
                    return ((global::System.Drawing.Bitmap)(obj));
                }
            }

            /// <summary>
            ///   Looks up a localized resource of type System.Drawing.Bitmap.
            /// </summary>
            internal static global::System.Drawing.Bitmap SprayPatternNew {
                get {
                    object obj = ResourceManager.GetObject("SprayPatternNew", resourceCulture);
                    return ((global::System.Drawing.Bitmap)(obj));
                }
            }

            /// <summary>
            ///   Looks up a localized resource of type System.Drawing.Bitmap.
            /// </summary>
            internal static global::System.Drawing.Bitmap Target {
                get {
                    object obj = ResourceManager.GetObject("Target", resourceCulture);
                    return ((global::System.Drawing.Bitmap)(obj));
                }
            }

            /// <summary>
            ///   Looks up a localized resource of type System.Drawing.Bitmap.
            /// </summary>
            internal static global::System.Drawing.Bitmap User_Ok {
                get {
                    object obj = ResourceManager.GetObject("User_Ok", resourceCulture);
                    return ((global::System.Drawing.Bitmap)(obj));
                }
            }

            /// <summary>
            ///   Looks up a localized resource of type System.Drawing.Bitmap.
            /// </summary>
            internal static global::System.Drawing.Bitmap users1 {
                get {
                    object obj = ResourceManager.GetObject("users1", resourceCulture);
                    return ((global::System.Drawing.Bitmap)(obj));
                }
            }

            /// <summary>
            ///   Looks up a localized resource of type System.Drawing.Bitmap.
            /// </summary>
            internal static global::System.Drawing.Bitmap warning {
                get {
                    object obj = ResourceManager.GetObject("warning", resourceCulture);
                    return ((global::System.Drawing.Bitmap)(obj));
                }
            }

            /// <summary>
            ///   Looks up a localized resource of type System.Drawing.Bitmap.
            /// </summary>
            internal static global::System.Drawing.Bitmap workpieces {
                get {
                    object obj = ResourceManager.GetObject("workpieces", resourceCulture);
                    return ((global::System.Drawing.Bitmap)(obj));
                }
            }
        }

    #pragma warning restore 1591
}
