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
    /// <summary>Opens the add-in's editors as host document windows and keeps track of them by id.</summary>
    public class DocumentWindowService
    {
        private readonly List<PaintDocument> _documents = new List<PaintDocument>();

        public IEnumerable<IPaintDocument> Documents
        {
            get { return _documents.ToArray(); }
        }

        public IPaintDocument CreateDocumentWindow(string id, Control control, string caption)
        {
            PaintDocument doc = new PaintDocument(this, id, control, caption);
            _documents.Add(doc);
            UIEnvironment.Windows.Add(doc.Window);
            ShowWindow(id);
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
            return doc != null && doc.Window.ActiveTab;
        }

        public void ShowWindow(string id)
        {
            PaintDocument doc = Find(id);
            if (doc == null)
                return;
            foreach (PaintDocument other in _documents)
                other.Window.ActiveTab = other == doc;
            doc.Window.Visible = true;
        }

        public void CloseAllPaintDocumentWindows()
        {
            foreach (PaintDocument doc in _documents.ToArray())
                doc.Close();
        }

        private PaintDocument Find(string id)
        {
            return _documents.FirstOrDefault(d => d.Id == id);
        }

        private class PaintDocument : IPaintDocument
        {
            private readonly DocumentWindowService _service;
            private readonly string _caption;
            private bool _dirty;
            public readonly DocumentWindow Window;

            public PaintDocument(DocumentWindowService service, string id, Control control, string caption)
            {
                _service = service;
                _caption = caption;
                Window = new DocumentWindow(id, control, caption);
                Window.Closed += (s, e) => _service._documents.Remove(this);
            }

            public string Id { get { return Window.Id; } }
            public Control Control { get { return Window.Control; } }
            public event CancelEventHandler Closing;

            /// <summary>A changed document shows a star after its caption.</summary>
            public bool DisplayAsDirty
            {
                get { return _dirty; }
                set { _dirty = value; Window.Caption = value ? _caption + "*" : _caption; }
            }

            public void Close()
            {
                CancelEventArgs e = new CancelEventArgs();
                if (Closing != null)
                    Closing(this, e);
                if (!e.Cancel)
                {
                    Window.Close();
                    _service._documents.Remove(this);
                }
            }
        }
    }
}
