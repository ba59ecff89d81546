/*
 * Pairs a parent controller with a mapped controller and exposes two DistributionRule rows, Copy
 * then Mirror, whose check states are preloaded from the distribution folder sets that
 * RemoteDistributionServices returns for the parent. For each folder the constructor finds the
 * entry whose MachineId is the mapped controller's ID and turns its action and direct-connection
 * flag into row settings. Changes on either row are raised again through
 * DistributionRuleDataChangeNotify with this object as sender, so a listener gets both controller
 * IDs needed to write the rule.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dravevio.Robotics.Paint.Io.FileService;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI.Configuration.Distribution_Rule
{
    public class DistributionRuleData : ViewBase
    {
        public event ChangeValueEventHandler DistributionRuleDataChangeNotify;
        public delegate void ChangeValueEventHandler(DistributionRuleData _rule, SpecialFolderId FolderId, Operation currentOperation, bool selection);

        private string _ParentController;
        private string _ParentControllerID;
        private string _MapControllerUniqueID;
        private string _MapController;
        private List<DistributionRule> _data = new List<DistributionRule>();

        public DistributionRuleData(string parentname, string parentId, string othername, string otherid)
        {
            ParentController = parentname;
            ParentControllerUniqueID = parentId;
            MapController = othername;
            MapControllerUniqueID = otherid;

            // DistributionRuleDataChangeNotify has no subscriber while the constructor runs, so
            // the preloading setters below raise PropertyChanged but reach no outside listener and
            // write nothing.
            DistributionRule copy = new DistributionRule { operation = Operation.Copy };
            DistributionRule mirror = new DistributionRule { operation = Operation.Mirror };
            Data.Add(copy);
            Data.Add(mirror);
            copy.ChangeNotify += ChangeNotifyDelegate;
            mirror.ChangeNotify += ChangeNotifyDelegate;
            var rmServices = RemoteDistributionServices.Current;
            // Programs uses the overload taking both rows, since a program rule can be Copy or
            // Mirror; brush and alias only ever touch the Copy row.
            var programFileRule = rmServices.GetDistributionFolderSet(parentId, SpecialFolderId.Programs);
            GetRules(GetRuleInfo(otherid, programFileRule), copy, mirror, SpecialFolderId.Programs);
            var brushFileRule = rmServices.GetDistributionFolderSet(parentId, SpecialFolderId.Brush);
            GetRules(GetRuleInfo(otherid, brushFileRule), copy, SpecialFolderId.Brush);
            var aliasFileRule = rmServices.GetDistributionFolderSet(parentId, SpecialFolderId.Alias);
            GetRules(GetRuleInfo(otherid, aliasFileRule), copy, SpecialFolderId.Alias);
        }
        /// <summary>
        /// Only a Copy entry affects the row; a Mirror or missing entry leaves the folder unchecked
        /// with direct connection true. Example: a Brush entry with Action Copy and
        /// DirectConnection false clears BrushDirectConnection and checks BrushFile.
        /// </summary>
        private static void GetRules(Distribution rule, DistributionRule copy, SpecialFolderId folderid )
        {
            if (rule == null || rule.Action != DistributionAction.Copy) 
                return;

            if (folderid == SpecialFolderId.Brush && !rule.DirectConnection)
            {
                copy.BrushDirectConnection = false;
                copy.BrushFile = true;
            }
            else if (folderid == SpecialFolderId.Brush && rule.DirectConnection)
            {
                copy.BrushFile = true;
            }
            if (folderid == SpecialFolderId.Alias && !rule.DirectConnection)
            {
                copy.AliasDirectConnection = false;
                copy.AliasFile = true;
            }
            else if (folderid == SpecialFolderId.Alias && rule.DirectConnection)
            {
                copy.AliasFile = true;
            }
        }
        /// <summary>
        /// A Copy entry checks the program folder on the Copy row, a Mirror entry on the Mirror
        /// row. Without a direct connection, ProgramDirectConnection is cleared on both rows, not
        /// just the checked one, so both rows show the same connection state.
        /// </summary>
        private static void GetRules(Distribution rule, DistributionRule copy, DistributionRule mirror, SpecialFolderId folderid)
        {
            if (rule == null) 
                return;

            if (rule.Action == DistributionAction.Copy && rule.DirectConnection == false)
            {
                copy.ProgramFile = true;
                copy.ProgramDirectConnection = false;
                mirror.ProgramDirectConnection = false;
            }
            else if (rule.Action == DistributionAction.Copy && rule.DirectConnection)
            {
                copy.ProgramFile = true;
            }

            if (rule.Action == DistributionAction.Mirror && rule.DirectConnection == false)
            {
                mirror.ProgramFile = true;
                mirror.ProgramDirectConnection = false;
                copy.ProgramDirectConnection = false;
            }
            else if (rule.Action == DistributionAction.Mirror && rule.DirectConnection)
            {
                mirror.ProgramFile = true;
            }
        }
        /// <summary>
        /// Replaces the row sender with this object, so the listener receives the controller IDs
        /// together with folder, operation and selection.
        /// </summary>
        private void ChangeNotifyDelegate(DistributionRule _data, SpecialFolderId FolderId, Operation operation, bool selection)
        {
            DistributionRuleDataChangeNotify?.Invoke(this, FolderId, operation, selection);
        }
        /// <summary>
        /// Takes the list from the entry that Get returns for string.Empty and picks the first
        /// Distribution whose MachineId equals the mapped controller ID; returns null when the set
        /// is null or nothing matches.
        /// </summary>
        private static Distribution GetRuleInfo(string mappedMachineId, DistributionFolderSet brushFileRule)
        {
            return brushFileRule?.Get(string.Empty).DistributionList.FirstOrDefault(x => x.MachineId == mappedMachineId);
        }


        public string ParentController
        {
            get =>_ParentController;
            set
            {
                _ParentController = value;
                NotifyPropertyChanged("ParentController");
            }
        }
        /// <summary>
        /// Written as the first PartOf of each action.
        /// </summary>
        public string ParentControllerUniqueID
        {
            get =>_ParentControllerID;
            set
            {
                _ParentControllerID = value;
                NotifyPropertyChanged("ParentControllerUniqueID");
            }
        }
        /// <summary>
        /// Written as the last PartOf of each action.
        /// </summary>
        public string MapControllerUniqueID
        {
            get => _MapControllerUniqueID;
            set
            {
                _MapControllerUniqueID = value;
                NotifyPropertyChanged("MapControllerUniqueID");
            }
        }
        public string MapController
        {
            get =>_MapController;
            set
            {
                _MapController = value;
                NotifyPropertyChanged("MapController");
            }
        }
        /// <summary>
        /// As built by the constructor, index 0 is the Copy row and index 1 the Mirror row; the
        /// new-file branch of WriteToXml walks this list and keeps rows whose operation matches.
        /// </summary>
        public List<DistributionRule> Data
        {
            get => _data;
            set
            {
                _data = value;
                NotifyPropertyChanged("Data");
            }
        }
    }
}
