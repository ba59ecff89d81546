/*
 * Hosts one setting editor at a time inside the tool window's control, docked to fill it. Opening
 * an editor goes through OpenEditor, which first closes and disposes the previous one, then
 * subscribes to the new editor's TitleChanged event so the caption follows its title. Showing and
 * hiding only toggle Visible and leave the hosted editor in place.
 */
using System.Drawing;
using System.Windows.Forms;
using DRAVEVIO.Robotics.Paint.RSPaintPP.PpSettingCtrl;
using DRAVEVIO.Robotics.RobotStudio.Environment;

namespace DRAVEVIO.Robotics.Paint.RSPaintPP.ToolWindows
{
	public class PropertiesToolWindow : ToolWindow
	{
		private SettingEditor _settingEditor;
		/// <summary>
		/// Copied into PreferredSize each time OpenEditor runs; defaults to 250 wide by 300 high.
		/// </summary>
		private Size         _editorSize = new Size(250, 300);

		public SettingEditor SettingEditor
		{
			get
			{
				return _settingEditor;
			}
		}

		public Size EditorSize
		{
			get
			{
				return _editorSize;
			}
			set
			{
				_editorSize = value;
			}
		}

		public PropertiesToolWindow(object id, Control control, string caption) : base(id, control, caption)
		{
		}

		/// <summary>
		/// Open the setting editor with the specified size.
		/// </summary>
		public void ShowSettingEditor(SettingEditor editor, Size size)
		{
			// Set before OpenEditor because OpenEditor reads EditorSize into PreferredSize.
			EditorSize = size;
			OpenEditor(editor);
			Visible = true;
			SettingEditor.Focus();
			UpdateTitle(editor);
		}

		/// <summary>
		/// Open the setting editor with the standard height.
		/// </summary>
		public void ShowSeparateSettingEditor(SettingEditor editor)
		{
			OpenEditor(editor);
			// Leaves EditorSize, and so PreferredSize, at whatever the last call set.
			editor.Height = 325;
			Visible = true;
			UpdateTitle(editor);
		}
		
		/// <summary>
		/// Close the setting editor window.
		/// </summary>
		public void CloseSettingEditor()
		{
			// Only hides the window; the editor stays attached until the next editor replaces it.
			Visible = false;
		}

		/// <summary>
		/// Show the setting editor.
		/// </summary>
		public void Open()
		{
			Visible = true;
		}

		public void CloseSeparateSettingEditor()
		{
		}

		private void OpenEditor(SettingEditor editor)
		{
			// Must run before the field is reassigned, since CloseEditor acts on the editor still
			// stored in _settingEditor.
			CloseEditor();

			_settingEditor = editor;
			_settingEditor.TitleChanged += new SettingEditor.TitleChangedEventHandler(_settingEditor_TitleChanged);

			if (_settingEditor != null)
			{
				PreferredSize = EditorSize;
				Control.Controls.Add((Control)_settingEditor);
				_settingEditor.Dock = DockStyle.Fill;
            }
		}

		private void OpenSeparateEditor(SettingEditor editor)
		{
			_settingEditor = editor;
			_settingEditor.TitleChanged += new SettingEditor.TitleChangedEventHandler(_settingEditor_TitleChanged);

			if (_settingEditor != null)
			{
				Control.Controls.Add((Control)_settingEditor);
				_settingEditor.Dock = DockStyle.Fill;
			}
		}

		public void UpdateTitle(SettingEditor editor)
		{
			_settingEditor = editor;
			Caption = _settingEditor.Title;
		}

		public void UpdateSeparateTitle(SettingEditor editor)
		{
			_settingEditor = editor;
			Caption = _settingEditor.Title;
		}

		private void CloseEditor()
		{
			if (_settingEditor != null)
			{
				// Unsubscribing first keeps the editor being disposed from writing to the caption.
				_settingEditor.TitleChanged -= new SettingEditor.TitleChangedEventHandler(_settingEditor_TitleChanged);
				_settingEditor.CtrlClosingEdit();
				_settingEditor.Dispose();
			}

			Control.Controls.Clear();
			// The caption stays blank until the new editor's title is applied.
			Caption = "";			
		}
		
		private void _settingEditor_TitleChanged()
		{
			// Reads the title of whichever editor is currently stored, not of the sender.
			Caption = _settingEditor.Title;
		}
	}
}
