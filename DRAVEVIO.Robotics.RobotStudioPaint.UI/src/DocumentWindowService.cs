/*
 * Manages the painting document windows that live in the host's window collection and tracks them
 * by an arbitrary id object. The nested window class wraps a control under a caption, shows only
 * the painting and modify ribbon tabs, marks unsaved state with a caption suffix, and lets its
 * control veto closing. The service finds documents by scanning the environment's windows for
 * IPaintDocument instances on each call, then shows, focuses or closes those whose id matches.
 */
using System;
using System.Collections.Generic;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudio.UI;
using System.Windows.Forms;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
    public class DocumentWindowService : IHostService
    {
        /// <summary>
        /// A window that wraps one control, with its caption built by BuildName and its dirty state
        /// stored only in the caption text.
        /// </summary>
        class PaintDocumentWindow : DocumentWindow, IPaintDocument
        {
            /// <summary>
            /// Suffix appended to the caption to mark unsaved changes, e.g. "Cell" becomes "Cell
            /// *".
            /// </summary>
            const string DIRTYEXT = " *";
            public PaintDocumentWindow(object id, Control control, string caption)
                : base(id, control, BuildName(caption))
            {
                // Hooking Closing here runs the unsaved-data check before any handler added later
                // through IPaintDocument.Closing.
                Closing += PaintDocumentWindow_Closing;
                // All ribbon tabs are hidden for this window by default, so only the two tabs
                // switched on below appear while it is active.
                this.DefaultTabVisibility = false;
                this.SetTabVisibility(UIManager.Instance.TabPaintingPP.RibbonTabPainting, true);
                this.SetTabVisibility(UIManager.Instance.TabPaintingPP.RibbonTabModify, true);
            }

            public bool DisplayAsDirty
            {
                get
                {
                    return Caption.EndsWith(DIRTYEXT);
                }
                set
                {
                    // The check keeps the suffix from being added twice or stripped when absent,
                    // so repeated sets are idempotent.
                    bool isDirty = Caption.EndsWith(DIRTYEXT);
                    if(value)
                    {
                        if(!isDirty)
                        {
                            Caption += DIRTYEXT;
                        }
                    }
                    else
                    {
                        if(isDirty)
                        {
                            Caption = Caption.Substring(0, Caption.Length - DIRTYEXT.Length);
                        }
                    }
                }
            }
            public void Show()
            {
                // A window already in the collection is only activated; a new one is added to the
                // collection instead.
                if(UIEnvironment.Windows.Contains(this))
                {
                    Window.ActiveWindow = this;
                }
                else
                {
                    UIEnvironment.Windows.Add(this);
                }
            }
            public new void Close()
            {
                base.Close();
            }
            public void SetName(string newName)
            {
                // Renaming keeps the unsaved marker, e.g. a dirty "Old *" renamed to "New" becomes
                // "New *".
                bool isDirty = Caption.EndsWith(DIRTYEXT);
                Caption = BuildName(newName) + (isDirty ? DIRTYEXT : string.Empty);
            }

            void PaintDocumentWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
            {
                PaintDocumentWindow pdw = sender as PaintDocumentWindow;
                if(pdw != null)
                {
                    UCBase control = pdw.Control as UCBase;
                    if(control != null)
                    {
                        // Only a control with changed data is asked whether to close; returning
                        // false cancels the close and skips deactivation.
                        if (control.UcDataChanged)
                        {
                            if (!control.CloseWindow())
                            {
                                e.Cancel = true;
                                return;
                            }
                        }
                        // Runs for every close that is not cancelled, whether or not the data
                        // changed.
                        control.DeactivateControl();
                    }
                }
            }

            /// <summary>
            /// Unlike Show, a window that is not in the collection is left alone rather than added.
            /// </summary>
            public void FocusWindow()
            {
                if(UIEnvironment.Windows.Contains(this))
                {
                    Window.ActiveWindow = this;
                }
            }

            #region IPaintDocument Members

            Control IPaintDocument.Control
            {
                get { return Control; }
            }
            object IPaintDocument.Id
            {
                get { return Id; }
            }

            /// <summary>
            /// Forwards subscriptions to the window's own Closing event, so interface callers can
            /// also set Cancel.
            /// </summary>
            event System.ComponentModel.CancelEventHandler IPaintDocument.Closing
            {
                add
                {
                    Closing += value;
                }
                remove
                {
                    Closing -= value;
                }
            }
            #endregion

            internal static string BuildName(string caption)
            {
                // An empty caption falls back to a fixed name; any other caption is passed through
                // unchanged.
                if (caption == string.Empty)
                    return "ControllerName";
                else
                    return String.Format("{0}", caption);
            }
        }

        /// <summary>
        /// Builds a new list on each read by filtering the environment's windows, so callers that
        /// close windows while looping iterate this snapshot rather than the live collection.
        /// </summary>
        public List<IPaintDocument> Documents
        {
            get
            {
                List<IPaintDocument> docs = new List<IPaintDocument>();
                foreach (Window window in UIEnvironment.Windows)
                {
                    IPaintDocument doc = window as IPaintDocument;
                    if (doc != null)
                        docs.Add(doc);
                }
                return docs;
            }
        }
        #region IDocumentService Members

        public IPaintDocument CreateDocumentWindow(object id, System.Windows.Forms.Control child, string caption)
        {
            return new PaintDocumentWindow(id, child, caption);
        }
        public void ShowWindow(object id)
        {
            // Ids that are Type objects are ignored and no window is shown.
            if (id as Type == null)
            {
                foreach (IPaintDocument doc in Documents)
                {
                    // Ids are compared by value, as in IsDocumentOpen.
                    if (object.Equals(doc.Id, id))
                        doc.Show();
                }
            }
        }
        public bool IsDocumentOpen(object id)
        {
            foreach (IPaintDocument doc in Documents)
            {
                if (doc.Id.Equals(id))
                {
                    return true;
                }
            }
            return false;
        }

        public void CloseDocument(object id)
        {
            foreach (PaintDocumentWindow doc in Documents)
            {
                if (object.Equals(doc.Id, id))
                {
                    doc.Close();
                }
            }
        }
        /// <summary>
        /// Returns the first window whose id matches, or null when none does.
        /// </summary>
        public IPaintDocument GetDocument(object id)
        {
            IPaintDocument result = null;
            foreach (IPaintDocument doc in Documents)
            {
                if (object.Equals(doc.Id, id))
                {
                    return doc;
                }
            }
            return result;
        }

        public bool IsDocumentFocused(object id)
        {
            // False when no window is active.
            return Window.ActiveWindow != null && object.Equals(Window.ActiveWindow.Id, id);
        }

        public void SetDocumentFocus(object id)
        {
            foreach (PaintDocumentWindow doc in Documents)
            {
                // Ids match by their trimmed, lower-cased string forms, so an id of " Station1 "
                // focuses a window whose id prints as "station1".
                if (doc.Id.ToString().ToLower().Trim().Equals(id.ToString().ToLower().Trim()))
                {
                    doc.FocusWindow();
                }
            }
        }
        /// <summary>
        /// Close all document windows.
        /// </summary>
        public void CloseAllPaintDocumentWindows()
        {
            // Every painting document window currently in the collection is closed.
            foreach (PaintDocumentWindow doc in Documents)
            {
                doc.Close();
            }
        }
        #endregion

        #region IHostService Members
        /// <summary>
        /// Callers get a new, empty dictionary on each call.
        /// </summary>
        public Dictionary<Guid, string> GetPreferredControllers()
        {
            Dictionary<Guid, string> reslut = new Dictionary<Guid, string>();

            return reslut;
        }
        #endregion
    }
}
