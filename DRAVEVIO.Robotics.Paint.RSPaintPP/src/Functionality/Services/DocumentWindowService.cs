using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RSPaintPP.Functionality.Services;

namespace DRAVEVIO.Robotics.RSPaintPP.Functionality.Services
{
    /// <summary>A document window of the add-in.</summary>
    public interface IPaintDocument
    {
        string Id { get; }
        Control Control { get; }
        bool DisplayAsDirty { get; set; }
        event CancelEventHandler Closing;
        void Close();
    }
}

namespace DRAVEVIO.Robotics.RSPaintPP.Functionality
{
    /// <summary>
    /// Makes the add-in's editors into host document windows. Callers add a new document to the host's
    /// windows and to Documents; a closed document leaves both.
    /// </summary>
    public class DocumentWindowService
    {
        public readonly List<IPaintDocument> Documents = new List<IPaintDocument>();

        public IPaintDocument CreateDocumentWindow(string id, Control control, string caption)
        {
            PaintDocument doc = new PaintDocument(id, control, caption);
            doc.Closed += (s, e) => Documents.Remove(doc);
            return doc;
        }

        public bool IsDocumentOpen(string id)
        {
            return Find(id) != null;
        }

        /// <summary>True when the document is the one shown in front.</summary>
        public bool IsDocumentFocused(string id)
        {
            PaintDocument doc = Find(id);
            return doc != null && doc.ActiveTab;
        }

        public void ShowWindow(string id)
        {
            PaintDocument shown = Find(id);
            if (shown == null)
                return;
            foreach (PaintDocument doc in Documents.OfType<PaintDocument>())
                doc.ActiveTab = doc == shown;
            shown.Visible = true;
        }

        public void CloseAllPaintDocumentWindows()
        {
            foreach (IPaintDocument doc in Documents.ToArray())
                doc.Close();
        }

        private PaintDocument Find(string id)
        {
            return Documents.OfType<PaintDocument>().FirstOrDefault(d => d.Id == id);
        }

        private class PaintDocument : DocumentWindow, IPaintDocument
        {
            private readonly string _caption;
            private bool _dirty;

            public PaintDocument(string id, Control control, string caption) : base(id, control, caption)
            {
                _caption = caption;
            }

            public event CancelEventHandler Closing;

            /// <summary>A changed document shows a star after its caption.</summary>
            public bool DisplayAsDirty
            {
                get { return _dirty; }
                set { _dirty = value; Caption = value ? _caption + "*" : _caption; }
            }

            /// <summary>Asks the Closing handlers, then takes the window out of the host.</summary>
            public new void Close()
            {
                CancelEventArgs e = new CancelEventArgs();
                if (Closing != null)
                    Closing(this, e);
                if (!e.Cancel)
                    base.Close();
            }
        }
    }
}
