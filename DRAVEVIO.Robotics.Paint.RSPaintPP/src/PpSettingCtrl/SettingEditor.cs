using System.Windows.Forms;

namespace DRAVEVIO.Robotics.Paint.RSPaintPP.PpSettingCtrl
{
    /// <summary>
    /// Base of the editors that SettingCtrl and PropertiesToolWindow host; they show Title as caption.
    /// </summary>
    public class SettingEditor : UserControl
    {
        /// <summary>The setting control that hosts the editor, if any.</summary>
        protected readonly SettingCtrl SettingControl;

        public SettingEditor()
        {
        }

        public SettingEditor(SettingCtrl settingCtrl)
        {
            SettingControl = settingCtrl;
        }

        public delegate void TitleChangedEventHandler();

        public event TitleChangedEventHandler TitleChanged;

        /// <summary>Setting it tells the hosting window to show the new title.</summary>
        public virtual string Title
        {
            get { return Text; }
            set
            {
                Text = value;
                if (TitleChanged != null)
                    TitleChanged();
            }
        }

        /// <summary>No help file ships with the add-in; an editor with help overrides this.</summary>
        public virtual void ShowHelp()
        {
        }

        /// <summary>Called by the host window before the editor is taken out of it.</summary>
        public virtual void CtrlClosingEdit()
        {
        }
    }
}
