/*
 * Main window of a skin editor. An application file is loaded into a SkinAppInfo; a new or opened
 * skin then turns that application's forms into FormHost objects, and each host gets its own tab.
 * One shared FormHostManager drives the component tree, the component list and the property grid.
 * The manager's events switch tabs when the selection moves, mark the skin dirty, compare the undo
 * position with the last saved one and refresh the save filter. The mode field decides what
 * SetEnables allows, and the OSD flag picks OSD or GUI forms, the save extension and the title; an
 * application must be open before any skin is created or loaded.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using DaldeRix.Skins;
using DaldeRix.SkinEditor.Design;
using System.IO;
using System.Reflection;
using System.Collections.Generic;
using Icons = DaldeRix.SkinEditor.Properties.Resources;
using System.Globalization;
using System.Threading;

namespace DaldeRix.SkinEditor
{
	/// <summary>
	/// Owns one FormHostManager for its whole lifetime. Loading a new skin, opening a skin or
	/// opening an application clears and rebuilds the state held here rather than creating another
	/// window.
	/// </summary>
	public class MainForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel rightPanel;
		private System.Windows.Forms.Splitter splitter1;
		private System.Windows.Forms.MenuStrip menuStrip;
		private System.Windows.Forms.ToolStripMenuItem fileMenuItem;
		private System.Windows.Forms.Panel treePanel;
		private System.Windows.Forms.Splitter splitter2;
		private System.Windows.Forms.Panel propertyPanel;
		private System.Windows.Forms.PropertyGrid propertyGrid;
		private System.Windows.Forms.ComboBox comboBox;
		private System.Windows.Forms.StatusStrip statusStrip;
		private System.Windows.Forms.ToolStripMenuItem openappFileMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripMenuItem newFileMenuItem;
		private System.Windows.Forms.ToolStripMenuItem openFileMenuItem;
		private System.Windows.Forms.ToolStripMenuItem saveFileMenuItem;
		private System.Windows.Forms.ToolStripMenuItem saveasFileMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripMenuItem infoFileMenuItem;

		/// <summary>
		/// Size in pixels of the preview that SaveSkin stores in the skin information, taken from
		/// the first tab's form.
		/// </summary>
		private const int SCREENSHOT_WIDTH = 256;
		private const int SCREENSHOT_HEIGHT = 196;

		/// <summary>
		/// Application currently loaded; NewSkin, OpenSkin, ChooseForms and SaveSkin read its
		/// forms, file name and assembly, so it must be set before any of them runs.
		/// </summary>
		private SkinAppInfo _appInfo = null;
		private System.Windows.Forms.OpenFileDialog openApplicationDialog;
		private System.Windows.Forms.SaveFileDialog saveasFileDialog;
		private System.Windows.Forms.TabControl tabControl;
		private System.Windows.Forms.ToolStripMenuItem editMenuItem;
		private System.Windows.Forms.ToolStripMenuItem undoEditMenuItem;
		private System.Windows.Forms.ToolStripMenuItem redoEditMenuItem;
		private System.Windows.Forms.ToolStripMenuItem viewEditMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
		private System.Windows.Forms.ToolStripMenuItem cutEditMenuItem;
		private System.Windows.Forms.ToolStripMenuItem pasteEditMenuItem;
		private System.Windows.Forms.ToolStripMenuItem deleteEditMenuItem;
		private System.Windows.Forms.ToolStripMenuItem toolsMenuItem;
		private System.Windows.Forms.ToolStripMenuItem exportToolsMenuItem;
		private System.Windows.Forms.ToolStripMenuItem importToolsMenuItem;
		private System.Windows.Forms.ToolStripMenuItem helpMenuItem;
		private System.Windows.Forms.ToolStripMenuItem abouteHelpMenuItem;
		private System.Windows.Forms.TextBox typeTextBox;
		private System.Windows.Forms.ToolStripMenuItem viewMenuItem;
		private System.Windows.Forms.ToolStripMenuItem testformViewMenuItem;
		private System.Windows.Forms.ToolStripMenuItem closeformsViewMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
		private System.Windows.Forms.ToolStripMenuItem findViewMenuItem;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ContextMenuStrip treeContextMenu;
		private System.Windows.Forms.ToolStripMenuItem tofrontTreeMenuItem;
		private System.Windows.Forms.ToolStripMenuItem tobackTreeMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
		private System.Windows.Forms.ToolStripMenuItem cutTreeMenuItem;
		private System.Windows.Forms.ToolStripMenuItem pasteTreeMenuItem;
		private System.Windows.Forms.ToolStripMenuItem deleteTreeMenuItem;
		private System.Windows.Forms.ToolStripMenuItem addTreeMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
		private System.Windows.Forms.ToolStripMenuItem copypropTreeMenuItem;
		private System.Windows.Forms.ToolStripMenuItem applypropTreeMenuItem;
		private System.Windows.Forms.ToolStripMenuItem addEditMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
		private System.Windows.Forms.ToolStripMenuItem copyEditMenuItem;
		private System.Windows.Forms.ToolStripMenuItem applyEditMenuItem;
		private System.Windows.Forms.ToolStripMenuItem editcopiedEditMenuItem;
		private System.Windows.Forms.ToolStripProgressBar toolStripProgressBar1;
		private System.Windows.Forms.OpenFileDialog openSkinFileDialog;
		private ToolStripStatusLabel memoryStatusLabel;
		private ToolStripMenuItem cancelcutEditMenuItem;
		private FolderBrowserDialog folderBrowserDialog;
		private ToolStripMenuItem restoreTreeMenuItem;
		private SkinTreeView treeView;
		private ToolStripMenuItem renameTreeMenuItem;
		private ToolStripSeparator toolStripSeparator7;
		private ToolStripMenuItem savescreenshotFileMenuItem;
		private ContextMenuStrip propertyContextMenu;
		private ToolStripMenuItem resetPropertyToolStripMenuItem;
		private ToolStripSeparator toolStripSeparator9;
		private ToolStripMenuItem refreshMenuItem;
		private ToolStripMenuItem loadTVScreenshotMenuItem;
		private OpenFileDialog loadTVScreenshotDialog;

		/// <summary>
		/// False between BeginLongAction and EndLongAction; OnFormClosing cancels any close request
		/// while it is false.
		/// </summary>
		private bool _canClose = true;
		/// <summary>
		/// Single manager for every host of the session; it is cleared, not replaced, when a skin
		/// or application is loaded.
		/// </summary>
		private FormHostManager _fhm;
		/// <summary>
		/// Path shown in the title: the application's file after NewSkin or OpenApplication, the
		/// skin file after opening or saving one.
		/// </summary>
		private string _lastOpenedFile = null;
		/// <summary>
		/// When false, ChooseForms skips the form dialog and a new skin gets only the application's
		/// main form in GUI mode.
		/// </summary>
		private bool _multyMode = false;
		/// <summary>
		/// True when the skin works on OSD forms; set by ChooseForms or from a loaded skin's mode,
		/// and read by the save filter, the mode written on save and the title.
		/// </summary>
		private bool _isOSDMode = false;
		/// <summary>
		/// Dirty flag, set by the manager's NeedSave event or the info dialog and recomputed by
		/// RudoTree_Done against _lastSaveNode.
		/// </summary>
		private bool _needSave = false;
		/// <summary>
		/// Undo-tree node at the last clean state; SetFormTitle records it whenever the skin is not
		/// dirty, so reaching that node again clears the dirty mark.
		/// </summary>
		private RudoNode _lastSaveNode = null;
		/// <summary>
		/// Null until a skin is opened or saved; Save falls back to Save as while it is null or
		/// empty.
		/// </summary>
		private string _skinFileName = null;
		private SkinInfo _skinInfo = null;
		/// <summary>
		/// Application handed in before the window loads; OnLoad opens it before looking at the
		/// command line.
		/// </summary>
		private SkinAppInfo _defaultSkinAppInfo = null;

		/// <summary>
		/// The dialogs below are created on first use and then kept, so each reopen reuses the same
		/// instance.
		/// </summary>
		private AboutBox _aboutBox = null;
		private ChooseFormDialog _chooseFormDialog = null;
		private FindComponentDialog _findComponetDialog = null;
		private InfoDialog _infoDialog = null;
		private PropertyDialog _propertyDialog = null;
		private RudoDialog _rudoDialog = null;
		private ScreenshotDialog _screenshotDialog = null;
		
		#region enum ModeType

		/// <summary>
		/// Editor state that SetEnables turns into menu availability: None enables only Open
		/// application, OpenedApplication adds New skin and Open skin, and the two skin states
		/// enable saving, editing and the tools.
		/// </summary>
		private enum ModeType
		{
			None,
			OpenedApplication,
			OpenedSkin,
			NewSkin
		}

		#endregion

		/// <summary>
		/// Starts as None, so only Open application is usable until an application is loaded.
		/// </summary>
		private ModeType _mode = ModeType.None;

		#region Constructor & Destructor

		/// <summary>
		/// Sets the thread's formatting and UI culture to en-GB before any control is built, then
		/// hooks the manager's selection, dirty, history and definition events.
		/// </summary>
		public MainForm()
		{
			Thread.CurrentThread.CurrentCulture = new CultureInfo("en-GB");
			Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-GB");

			_fhm = new FormHostManager();

			this._fhm.SelectedChanged += new SelectedChangedEventHandler(FormHostManager_SelectedChanged);
			this._fhm.NeedSave += new EventHandler(FormHostManager_NeedSave);
			this._fhm.RudoTree.Done += new DoneEventHandler(RudoTree_Done);
			this._fhm.DefinitionChanged += new EventHandler(FormHostManager_DefinitionChanged);

			// Set before InitializeComponent, so the menus and the status strip built there, whose
			// render mode defers to the manager, draw in the system style.
			ToolStripManager.RenderMode = ToolStripManagerRenderMode.System;

			// Controls exist only after this call, so registering them with the manager must come
			// after it.
			InitializeComponent();

			// The manager finds the tree, the component list and the property grid through these
			// entries and keeps them in step with the selected component.
			_fhm.AddService(typeof (TreeView), treeView);
			_fhm.AddService(typeof (ComboBox), comboBox);
			_fhm.AddService(typeof (PropertyGrid), propertyGrid);

			SetEnables();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion

		#region Properties
		
		/// <summary>
		/// When true, ChooseForms lets the user choose between OSD and GUI forms.
		/// </summary>
		public bool MultyMode
		{
			get { return _multyMode; }
			set { _multyMode = value; }
		}

		internal SkinAppInfo DefaultSkinAppInfo
		{
			get { return _defaultSkinAppInfo; }
			set { _defaultSkinAppInfo = value; }
		}

		/// <summary>
		/// Mode strings written into the skin information; a loaded skin's mode is compared with
		/// the OSD one without regard to case.
		/// </summary>
		internal static string SKINMODE_GUI = "GUI";
		internal static string SKINMODE_OSD = "OSD";

		#endregion

		#region Methods

		/// <summary>
		/// Builds a fresh skin from the chosen application forms. If host creation fails, the error
		/// is shown and the form's mode, file name and tabs stay as they were. On success the tabs
		/// are rebuilt, the definition and save filter are set, and the history is cleared before
		/// SetFormTitle so that the new starting point is recorded as clean.
		/// </summary>
		private void NewSkin()
		{
			// Null means the user cancelled the form choice, and nothing has been touched yet.
			DaldeRix.Skins.SkinForm[] skinForms = ChooseForms();
			if (skinForms == null)
			{
				return;
			}

			BeginLongAction();

			_fhm.Clear();
			FormHost[] formHostes = null;
			try
			{
				formHostes = _fhm.CreateFormHosts(skinForms, null);
			}
			catch (Exception error)
			{
				EndLongAction();
				ShowException(error);
				return;
			}
			// With no skin file yet, the title shows the application's path.
			_lastOpenedFile = _appInfo.FileName;
			_skinInfo = new SkinInfo();
			// Must follow the new SkinInfo so its mode string matches the OSD flag that
			// ChooseForms just set.
			SetSkinInfoMode();

			propertyGrid.SelectedObject = null;
			tabControl.TabPages.Clear();
			treeView.Nodes.Clear();

			// One tab per host; the first tab's current component becomes selected.
			EditForms(formHostes);

			_skinFileName = null;
			_mode = ModeType.NewSkin;
			// SetSaveExt reads the manager's definition, so it runs after the definition is
			// chosen.
			SelectDefaultDefinition();
			SetSaveExt();

			SetEnables();
			_fhm.RudoTree.Clear();
			_fhm.RudoTree.TopNode.Comment = "New skin";
			_fhm.UpdateTreeView();
			// Clearing the flag before SetFormTitle makes it record the history's current node
			// after the clear as the last saved one.
			_needSave = false;
			SetFormTitle();

			EndLongAction();
		}

		/// <summary>
		/// Loads application metadata from a file path. A SkinApplicationException is shown to the
		/// user and a null result shows a generic error; in both cases the current session is left
		/// as it was.
		/// </summary>
		private void OpenApplication(string filename)
		{
			BeginLongAction();
			SkinAppInfo appInfo = null;
			try
			{
				appInfo = SkinAppInfo.Create(filename);
			}
			catch (SkinApplicationException ex)
			{
				EndLongAction();
				ShowException(ex);
				return;
			}
			if (appInfo != null)
			{
				OpenApplication(appInfo);
			}
			else
			{
				ShowApplicationErrorDialog();
			}

			EndLongAction();
		}

		/// <summary>
		/// Switches the editor to a newly loaded application; a null argument does nothing. The
		/// manager, tree, grid and tabs are emptied and the previous application's main form is
		/// closed before the new one is stored. No skin is open afterwards, so only New skin and
		/// Open skin become available.
		/// </summary>
		private void OpenApplication(SkinAppInfo appInfo)
		{
			if (appInfo != null)
			{
				//
				// clear
				_fhm.Clear();

				if (_appInfo != null)
				{
					_appInfo.MainForm.Close();
				}
				_appInfo = null;

				treeView.Nodes.Clear();
				propertyGrid.SelectedObject = null;
				_skinFileName = null;

				tabControl.TabPages.Clear();
				//
				// end clear

				_mode = ModeType.OpenedApplication;

				SetEnables();

				//
				// create
				_appInfo = appInfo;
				_lastOpenedFile = _appInfo.FileName;
				_skinInfo = new SkinInfo();
				// Clean state, so SetFormTitle below records the current history node as the last
				// saved one.
				_needSave = false;

				SetFormTitle();
			}
		}

		/// <summary>
		/// Loads a skin file for the open application. The skin's stored mode decides which of the
		/// application's forms get hosts. For OSD skins the stored definition name is applied, with
		/// Default used when that name is unknown. On any failure the editor drops back to the
		/// application-only state with empty tabs and offers to show the exception.
		/// </summary>
		private void OpenSkin(string filename)
		{
			FormHost[] formHostes = null;
			BeginLongAction();
			try
			{
				SkinObjectCollection skins = SkinObjectCollection.LoadFrom(filename, ref _skinInfo, false);

				// Case-insensitive, so a stored mode of "osd" or "OSD" selects OSD forms; any
				// other value means GUI.
				_isOSDMode = String.Compare(_skinInfo.Mode, SKINMODE_OSD, true) == 0;

				List<DaldeRix.Skins.SkinForm> skinFormes = new List<DaldeRix.Skins.SkinForm>();
				// Keeps only OSD forms for an OSD skin and only non-OSD forms otherwise; an
				// application with a main form and two OSD forms yields those two OSD forms for a
				// skin whose mode is OSD.
				foreach (DaldeRix.Skins.SkinForm skinForm in _appInfo.AllForms)
					if ((_isOSDMode && skinForm is OSDForm) || (!_isOSDMode && !(skinForm is OSDForm)))
					{
						skinFormes.Add(skinForm);
					}

				// Refreshes the save filter from the new OSD flag before any host exists.
				SetSaveExt();

				_fhm.Clear();

				// Hosts are created with the loaded skin objects applied; the editor mode changes
				// only after this succeeds.
				formHostes = _fhm.CreateFormHosts(skinFormes.ToArray(), skins);
			}
			catch (Exception error)
			{
				// The skin open before goes with its tabs, so only a new or opened skin can follow.
				_mode = ModeType.OpenedApplication;
				_needSave = false;
				SetFormTitle();
				EndLongAction();
				if (MessageBox.Show("Thrown exception.\nDo you want to see this exception?", "SkinEditor", MessageBoxButtons.YesNo, MessageBoxIcon.Error) == DialogResult.Yes)
					ShowException(error);
				return;
			}
			finally
			{
				// Runs on success and failure alike, so a failed load also leaves the tabs, tree
				// and grid empty. The grid is cleared after the tabs, whose removal selects the next
				// tab's component.
				tabControl.TabPages.Clear();
				treeView.Nodes.Clear();
				propertyGrid.SelectedObject = null;
				SetEnables();
			}

			// Reached only on success; the finally block has already emptied the tabs, tree and
			// grid, so they are filled afresh here.
			EditForms(formHostes);
			_skinFileName = filename;
			_lastOpenedFile = filename;
			_mode = ModeType.OpenedSkin;
			if (_isOSDMode)
			{
				// A name that does not resolve comes back as Undefined and is replaced by Default.
				SkinDefinition definition = SkinDefinition.GetByName(_skinInfo.Definition);
				if (definition == SkinDefinition.Undefined)
				{
					definition = SkinDefinition.Default;
				}
				_fhm.ChangeDefinition(definition);
			}
			else
			{
				// GUI skins carry no definition.
				_fhm.ChangeDefinition(SkinDefinition.Undefined);
			}

			SetEnables();
			_fhm.RudoTree.Clear();
			_fhm.RudoTree.TopNode.Comment = "Open '" + _skinFileName + "'";
			_fhm.UpdateTreeView();
			// Marked clean after the history reset, so SetFormTitle records the history's current
			// node as the last saved one.
			_needSave = false;
			SetFormTitle();

			EndLongAction();
		}

		/// <summary>
		/// Writes the current skin to a file. The skin information is first filled from the live
		/// state: the application and editor assembly names, the definition, the mode, the version
		/// for that mode and a preview of the first tab. An exception reaches the caller after the
		/// finally block restores the cursor and close permission, leaving the file name and dirty
		/// flag unchanged.
		/// </summary>
		private void SaveSkin(string filename)
		{
			BeginLongAction();
			try
			{
				SkinObjectCollection skins = _fhm.GetSkins();

				_skinInfo.ApplicationVersion = _appInfo.Assembly.FullName;
				_skinInfo.InterfaceVersion = Assembly.GetExecutingAssembly().FullName;
				_skinInfo.Definition = _fhm.Definition.Name;
				SetSkinInfoMode();
				// The version is looked up on the application's assembly by the mode just written,
				// so SetSkinInfoMode must come first.
				SkinVersion version = SkinVersionAttribute.GetVersion(_appInfo.Assembly, _skinInfo.Mode);
				_skinInfo.MajorVersion = version.MajorVersion;
				_skinInfo.MinorVersion = version.MinorVersion;

				// Taken before writing, so the preview is saved in the same file.
				CreateScreenShot();

				skins.Save(filename, _skinInfo);

				_skinFileName = filename;
				_lastOpenedFile = filename;
				_needSave = false;
				SetFormTitle();
			}
			finally
			{
				EndLongAction();
			}
		}
		
		/// <summary>
		/// Pastes the component cut earlier into the component selected in the tree. A cut
		/// component that is not in the selected host, but whose name already exists there, is
		/// refused with a message.
		/// </summary>
		private void Paste()
		{
			ComponentHost seledtedTreeComponent = GetSelectedTreeComponent();
			FormHost selectedFormHost = _fhm.GetFormHost(seledtedTreeComponent);

			if (!selectedFormHost.ContainsComponentHost(selectedFormHost.CutComponent) &&
				selectedFormHost.GetComponentHost(selectedFormHost.CutComponent.Name) != null)
			{
				MessageBox.Show("Component '" + selectedFormHost.CutComponent.Name + "' is already exist on '" + seledtedTreeComponent.Name + "'");
				return;
			}

			selectedFormHost.PasteTo(seledtedTreeComponent);
		}

		/// <summary>
		/// Undo and Redo both rerun SetEnables so the menu items match the new position in the
		/// history.
		/// </summary>
		private void Redo()
		{
			_fhm.RudoTree.Redo();
			SetEnables();
		}

		private void Undo()
		{
			_fhm.RudoTree.Undo();
			SetEnables();
		}
		
		/// <summary>
		/// Exports all skins into a folder the user picks, creating it if missing. A non-empty
		/// folder is emptied only after confirmation. Subfolders are deleted recursively first, and
		/// the first one that fails ends the export with its message; files are deleted after that.
		/// </summary>
		private void ExportToFolder()
		{
			if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
			{
				DirectoryInfo folder = Directory.CreateDirectory(folderBrowserDialog.SelectedPath);
				DirectoryInfo[] directories = folder.GetDirectories();
				FileInfo[] files = folder.GetFiles();
				if ((directories != null && directories.Length != 0) || (files != null && files.Length != 0))
				{
					if (MessageBox.Show("Folder is not empty. All files will be deleted.\nDo you sure?", "SkinEditor", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
					{
						return;
					}
					if (directories != null)
					{
						foreach (DirectoryInfo directory in directories)
						{
							try
							{
								directory.Delete(true);
							}
							catch (Exception error)
							{
								MessageBox.Show(error.Message, "SkinEditor", MessageBoxButtons.OK, MessageBoxIcon.Error);
								return;
							}
						}
					}
					if (files != null)
					{
						foreach (FileInfo file in files)
						{
							file.Delete();
						}
					}
				}
				// Only the export itself runs as long work; the confirmation and the deletions run
				// with the normal cursor.
				BeginLongAction();
				try
				{
					_fhm.ExportToFolder(folder);
				}
				finally
				{
					EndLongAction();
				}
				MessageBox.Show("Export to folder '" + folder.FullName + "' complite.", "SkinEditor");
			}
		}

		/// <summary>
		/// Imports skins from a folder the user picks; unlike export there is no check on the
		/// folder's contents.
		/// </summary>
		private void ImportFromFolder()
		{
			if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
			{
				// CreateDirectory returns the existing folder or creates a missing one before the
				// import reads it.
				DirectoryInfo folder = Directory.CreateDirectory(folderBrowserDialog.SelectedPath);
				BeginLongAction();
				try
				{
					_fhm.ImportFromFolder(folder);
				}
				finally
				{
					EndLongAction();
				}
				MessageBox.Show("Import from folder '" + folder.FullName + "' complite.", "SkinEditor");
			}
		}

		private void ShowAboutBox()
		{
			if (_aboutBox == null)
			{
				_aboutBox = new AboutBox();
			}
			_aboutBox.ShowDialog();
		}

		private void ShowApplicationErrorDialog()
		{
			MessageBox.Show("ApplicationError", "SkinEditor");
		}

		/// <summary>
		/// Edits the properties copied on the current tab; the edited set replaces the copy only
		/// when the dialog returns OK.
		/// </summary>
		private void ShowEditCopiedProperties()
		{
			if (_propertyDialog == null)
			{
				_propertyDialog = new PropertyDialog();
			}
			FormHost formHost = GetCurrentFormHost();
			_propertyDialog.Properies = formHost.CopiedProperties;
			if (_propertyDialog.ShowDialog() == DialogResult.OK)
			{
				formHost.CopiedProperties = _propertyDialog.Properies;
			}
		}

		/// <summary>
		/// Shows an exception and every inner exception in a read-only text window, outermost
		/// first. A wrapper around an IOException, for example, gives two blocks, each with its
		/// type name, message and stack trace.
		/// </summary>
		public static void ShowException(Exception exception)
		{
			Form errorBox = new Form();
			errorBox.Text = exception.GetType().FullName;
			TextBox textBox = new TextBox();
			textBox.Dock = DockStyle.Fill;
			textBox.Multiline = true;
			textBox.ReadOnly = true;
			textBox.ScrollBars = ScrollBars.Vertical;
			textBox.Parent = errorBox;
			string errors = "";
			for (Exception error = exception; error != null; error = error.InnerException)
			{
				errors += error.GetType().Name + ": " + error.Message + "\r\n";
				errors += "StackTrace:\r\n" + error.StackTrace + "\r\n\r\n";
			}
			textBox.Text = errors;
			// Modal, so the window is disposed only after the user closes it.
			errorBox.ShowDialog();
			errorBox.Dispose();
		}

		/// <summary>
		/// Selects the component picked in the find dialog; a cancelled dialog or an empty pick
		/// changes nothing.
		/// </summary>
		private void ShowFindComponent()
		{
			if (_findComponetDialog == null)
			{
				_findComponetDialog = new FindComponentDialog(_fhm);
			}
			if (_findComponetDialog.ShowDialog() == DialogResult.OK && _findComponetDialog.SelectedComponent != null)
			{
				_fhm.Select(_findComponetDialog.SelectedComponent);
			}
		}

		/// <summary>
		/// Edits the skin information. OK marks the skin dirty, applies the definition named in the
		/// edited information and updates the title.
		/// </summary>
		private void ShowInfoDialog()
		{
			if (_infoDialog == null)
			{
				_infoDialog = new InfoDialog();
			}
			_infoDialog.SkinInfo = _skinInfo;
			if (_infoDialog.ShowDialog() == DialogResult.OK)
			{
				_skinInfo = _infoDialog.SkinInfo;
				_needSave = true;
				_fhm.ChangeDefinition(SkinDefinition.GetByName(_skinInfo.Definition));
				SetFormTitle();
			}
		}

		/// <summary>
		/// Asks whether to save before changes are discarded. Yes goes through the Save as dialog
		/// even when the skin already has a file, and cancelling that dialog returns Cancel. No is
		/// returned as is, and callers treat it as go on without saving.
		/// </summary>
		private DialogResult ShowNeedSaveDialog()
		{
			DialogResult _result = MessageBox.Show("Do you want to save changes?", "SkinEditor", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
			if (_result == DialogResult.Yes)
			{
				if (saveasFileDialog.ShowDialog() == DialogResult.OK)
				{
					_skinFileName = saveasFileDialog.FileName;
					SaveSkin(_skinFileName);
				}
				else
				{
					return DialogResult.Cancel;
				}
			}
			return _result;
		}
		
		/// <summary>
		/// New skin, Open skin and Open application share one rule: unsaved changes must be saved
		/// or declined first, and Cancel stops before any other dialog or state change.
		/// </summary>
		private void ShowNewSkin()
		{
			if (_needSave)
			{
				if (ShowNeedSaveDialog() == DialogResult.Cancel)
				{
					return;
				}
			}
			NewSkin();
		}

		private void ShowOpenApplication()
		{
			if (_needSave)
			{
				if (ShowNeedSaveDialog() == DialogResult.Cancel)
				{
					return;
				}
			}
			if (openApplicationDialog.ShowDialog() == DialogResult.OK)
			{
				OpenApplication(openApplicationDialog.FileName);
			}
		}

		private void ShowOpenSkin()
		{
			if (_needSave)
			{
				if (ShowNeedSaveDialog() == DialogResult.Cancel)
				{
					return;
				}
			}
			if (openSkinFileDialog.ShowDialog() == DialogResult.OK)
			{
				OpenSkin(openSkinFileDialog.FileName);
			}
		}

		/// <summary>
		/// The actions dialog receives the history node recorded at the last clean state.
		/// </summary>
		private void ShowRudoDialog()
		{
			if (_rudoDialog == null)
			{
				_rudoDialog = new RudoDialog(_fhm);
			}
			_rudoDialog.LastSaveNode = _lastSaveNode;
			_rudoDialog.ShowDialog();
		}

		private void ShowSaveDialog()
		{
			if (saveasFileDialog.ShowDialog() == DialogResult.OK)
			{
				SaveSkin(saveasFileDialog.FileName);
				// Cleared so the next Save as does not offer the previous name.
				saveasFileDialog.FileName = "";
			}
		}

		/// <summary>
		/// The dialog is tied to the manager once; on every call it gets the host of the selected
		/// tab, so a tab must be selected.
		/// </summary>
		private void ShowSaveScreenshotDialog()
		{
			if (_screenshotDialog == null)
			{
				_screenshotDialog = new ScreenshotDialog();
				_screenshotDialog.Manager = _fhm;
			}
			_screenshotDialog.SelectedFormHost = (FormHost)tabControl.SelectedTab.Tag;
			_screenshotDialog.ShowDialog();
		}

		/// <summary>
		/// Loads one image and sets it as the background of the second child of each tab's page
		/// control, so every tab shares the same Image instance. Each tab's previous background is
		/// disposed. Tabs whose page control has fewer than two children are skipped, and the
		/// selected tab is redrawn at the end.
		/// </summary>
		private void ShowLoadTVScreenshotDialog()
		{
			if (loadTVScreenshotDialog.ShowDialog() == DialogResult.OK)
			{
				Image image = Image.FromFile(loadTVScreenshotDialog.FileName);
				foreach(TabPage tab in tabControl.TabPages)
				{
					if(tab.Controls.Count > 0 && tab.Controls[0].Controls.Count >= 2)
					{
						Image old = tab.Controls[0].Controls[1].BackgroundImage;
						tab.Controls[0].Controls[1].BackgroundImage = image;
						if (old != null)
							old.Dispose();
					}
				}

				TabPage selectedTab = tabControl.SelectedTab;
				if(selectedTab != null)
				{
					selectedTab.Refresh();
				}
			}
		}
				
		/// <summary>
		/// Adds a tab for one host. The host is kept in the tab's Tag, and every lookup of the
		/// current host casts it back from there. The page control is parented to the tab before
		/// Added is called on it.
		/// </summary>
		private void AddEditForms(FormHost formHost)
		{
			TabPage tabPage = new TabPage(formHost.FormName);
			tabPage.Tag = formHost;
			tabPage.BackColor = System.Drawing.Color.White;
			tabPage.UseVisualStyleBackColor = false;

			tabControl.TabPages.Add(tabPage);
			
			PageControl pageControl = formHost.PageControl;
			pageControl.Parent = tabPage;
			pageControl.Added();
		}

		/// <summary>
		/// Pairs with EndLongAction; while it is active the wait cursor shows and the window
		/// refuses to close.
		/// </summary>
		private void BeginLongAction()
		{
			Cursor = Cursors.WaitCursor;
			_canClose = false;
		}

		/// <summary>
		/// Shows the full type name of the component picked in the component list, or clears the
		/// box when nothing is picked.
		/// </summary>
		private void comboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (comboBox.SelectedItem != null)
			{
				ComponentHost _componentHost = (ComponentHost)comboBox.SelectedItem;
				_fhm.GetFormHost(_componentHost);
				typeTextBox.Text = _componentHost.Type.FullName;
			}
			else
			{
				typeTextBox.Text = "";
			}
		}

		/// <summary>
		/// Chooses which application forms a new skin uses and sets the OSD flag to match. Outside
		/// multi mode, or when the application has one form, only its main form is used in GUI
		/// mode. Otherwise the user picks OSD or GUI forms, and Cancel returns null.
		/// </summary>
		private DaldeRix.Skins.SkinForm[] ChooseForms()
		{
			if (!_multyMode)
			{
				_isOSDMode = false;
				return new DaldeRix.Skins.SkinForm[] { _appInfo.MainForm };
			}
			if (_appInfo.AllForms.Length == 1)
			{
				_isOSDMode = false;
				return new DaldeRix.Skins.SkinForm[] { _appInfo.MainForm };
			}
			if (_chooseFormDialog == null)
			{
				_chooseFormDialog = new ChooseFormDialog();
			}
			if (_chooseFormDialog.ShowDialog() == DialogResult.Cancel)
			{
				return null;
			}
			_isOSDMode = _chooseFormDialog.IsOSD;
			return _appInfo.GetForms(_isOSDMode);
		}

		/// <summary>
		/// Uses the first tab, not the selected one, so the preview does not depend on which tab is
		/// shown; at least one tab must exist.
		/// </summary>
		private void CreateScreenShot()
		{
			FormHost formHost = (FormHost)tabControl.TabPages[0].Tag;
			_skinInfo.ScreenShot = formHost.GetScreenShot(new Size(SCREENSHOT_WIDTH, SCREENSHOT_HEIGHT));
		}

		/// <summary>
		/// Rebuilds all tabs from the hosts and selects the first tab's current component; the
		/// array must hold at least one host.
		/// </summary>
		private void EditForms(FormHost[] formHostes)
		{
			tabControl.TabPages.Clear();
			foreach (FormHost formHost in formHostes)
			{
				AddEditForms(formHost);
			}
			FormHost _firstFormHost = (FormHost)tabControl.TabPages[0].Tag;
			_fhm.Select(_firstFormHost.SelectedComponentHost);
		}

		private void EndLongAction()
		{
			_canClose = true;
			Cursor = Cursors.Default;
		}

		private void fileMenuItem_DropDownOpening(object sender, EventArgs e)
		{
			SetEnables();
		}

		/// <summary>
		/// Host of the selected tab, or null when there are no tabs or none is selected.
		/// </summary>
		private FormHost GetCurrentFormHost()
		{
			if (tabControl.TabCount > 0 && tabControl.SelectedTab != null)
			{
				return (FormHost)tabControl.SelectedTab.Tag;
			}
			return null;
		}

		/// <summary>
		/// The tree node's Tag holds its ComponentHost; the result is null when no node is
		/// selected.
		/// </summary>
		private ComponentHost GetSelectedTreeComponent()
		{
			ComponentHost selectedHost = null;
			if (treeView.SelectedNode != null)
			{
				selectedHost = (ComponentHost)treeView.SelectedNode.Tag;
			}
			return selectedHost;
		}

		/// <summary>
		/// OSD skins start with the default definition, GUI skins with none.
		/// </summary>
		private void SelectDefaultDefinition()
		{
			//
			// default definition
			if (_isOSDMode)
			{
				_fhm.ChangeDefinition(SkinDefinition.Default);
			}
			else
			{
				_fhm.ChangeDefinition(SkinDefinition.Undefined);
			}
		}
		
		/// <summary>
		/// Recomputes the enabled state of every menu item from the mode, the history and the
		/// component selected in the tree. It runs when a menu opens and after most state changes,
		/// since nothing else keeps these states current.
		/// </summary>
		private void SetEnables()
		{
			ComponentHost selectedComponent = GetSelectedTreeComponent();
			FormHost selectedFormHost = _fhm.GetFormHost(selectedComponent);

			openappFileMenuItem.Enabled = true;
			newFileMenuItem.Enabled = _mode != ModeType.None;
			openFileMenuItem.Enabled = _mode != ModeType.None;
			saveFileMenuItem.Enabled = (_mode == ModeType.NewSkin || _mode == ModeType.OpenedSkin);
			saveasFileMenuItem.Enabled = (_mode == ModeType.NewSkin || _mode == ModeType.OpenedSkin);
			savescreenshotFileMenuItem.Enabled = (_mode == ModeType.NewSkin || _mode == ModeType.OpenedSkin);
			infoFileMenuItem.Enabled = (_mode == ModeType.NewSkin || _mode == ModeType.OpenedSkin);

			bool editAllow = (_mode == ModeType.NewSkin || _mode == ModeType.OpenedSkin);
			// Undo and Redo need an open skin and history to move through.
			undoEditMenuItem.Enabled = editAllow && _fhm.RudoTree.CanUndo;
			redoEditMenuItem.Enabled = editAllow && _fhm.RudoTree.CanRedo;
			viewEditMenuItem.Enabled = editAllow;

			// Copy Properties
			copyEditMenuItem.Enabled = (selectedComponent != null) && selectedComponent.CanCopyProperties;

			//	Apply Properties
			applyEditMenuItem.Enabled = (selectedComponent != null) && selectedComponent.CanApplyProperties && (selectedFormHost.CopiedProperties != null);
			
			//	Edit copied Properties
			editcopiedEditMenuItem.Enabled = (selectedFormHost != null) && (selectedFormHost.CopiedProperties != null);

			//
			//	Add
			if (selectedComponent != null)
			{
				// The Add submenu is rebuilt on every call from the items the manager makes for
				// the selected component; each item gets the shared click handler, which reads the
				// component type from the item's Tag.
				ToolStripMenuItem[] items = _fhm.CreateAddItems(selectedComponent);
				this.addEditMenuItem.DropDownItems.Clear();
				foreach (ToolStripMenuItem item in items)
				{
					item.Click += new System.EventHandler(this.addMenuItem_Click);
					this.addEditMenuItem.DropDownItems.Add(item);
				}
				addEditMenuItem.Enabled = true;
			}
			else
			{
				addEditMenuItem.Enabled = false;
			}

			//	Cut
			cutEditMenuItem.Enabled = (selectedComponent != null) && selectedComponent.CanCut;

			//	Cancel Cut
			cancelcutEditMenuItem.Enabled = (selectedFormHost != null && selectedFormHost.CutComponent != null);

			//	Paste
			pasteEditMenuItem.Enabled = (selectedComponent != null) && (selectedFormHost.CutComponent != null) && selectedComponent.CanPaste(selectedFormHost.CutComponent);

			//	Delete
			deleteEditMenuItem.Enabled = _canDelete && (selectedComponent != null && selectedComponent.CanDelete);

			closeformsViewMenuItem.Enabled = (_mode == ModeType.NewSkin || _mode == ModeType.OpenedSkin);

			findViewMenuItem.Enabled = (_mode == ModeType.NewSkin || _mode == ModeType.OpenedSkin);

			// Test form needs only a selected tab, not a particular mode.
			testformViewMenuItem.Enabled = tabControl.TabCount > 0 && tabControl.SelectedTab != null;


			// Export and import need an open skin.
			exportToolsMenuItem.Enabled = importToolsMenuItem.Enabled = (_mode == ModeType.NewSkin || _mode == ModeType.OpenedSkin);
		}

		/// <summary>
		/// Applies the Edit menu's rules to the tree's context menu as it opens, plus Bring to
		/// Front, Send to Back, Rename and Restore.
		/// </summary>
		private void treeContextMenu_Opening(object sender, CancelEventArgs e)
		{
			ComponentHost selectedComponent = GetSelectedTreeComponent();
			FormHost selectedFormHost = _fhm.GetFormHost(selectedComponent);

			//
			//	Bring to Front
			tofrontTreeMenuItem.Enabled = (selectedComponent != null) && (selectedComponent.CanBringToFront);

			//
			//	Send to Back
			tobackTreeMenuItem.Enabled = (selectedComponent != null) && (selectedComponent.CanSendToBack);


			//
			//	Copy Properties
			copypropTreeMenuItem.Enabled = (selectedComponent != null) && selectedComponent.CanCopyProperties;

			//
			//	Apply Properties
			applypropTreeMenuItem.Enabled = (selectedComponent != null) && selectedComponent.CanApplyProperties && (selectedFormHost.CopiedProperties != null);

			//
			//	Rename
			renameTreeMenuItem.Enabled = (selectedComponent != null) && selectedComponent.CanRename;

			//
			//	Add
			if (selectedComponent != null)
			{
				ToolStripMenuItem[] items = _fhm.CreateAddItems(selectedComponent);
				this.addTreeMenuItem.DropDownItems.Clear();
				foreach (ToolStripMenuItem item in items)
				{
					item.Click += new System.EventHandler(this.addMenuItem_Click);
					this.addTreeMenuItem.DropDownItems.Add(item);
				}
				addTreeMenuItem.Enabled = true;
			}
			else
			{
				addTreeMenuItem.Enabled = false;
			}

			//
			//	Cut
			cutTreeMenuItem.Enabled = (selectedComponent != null) && selectedComponent.CanCut;

			//	Paste
			pasteTreeMenuItem.Enabled = (selectedComponent != null) && selectedComponent.CanPaste(selectedFormHost.CutComponent);

			//	Delete
			deleteTreeMenuItem.Enabled = (selectedComponent != null) && selectedComponent.CanDelete;

			//	Restore
			restoreTreeMenuItem.Enabled = (selectedComponent != null) && selectedComponent.CanRestore;
		}

		private void propertyContextMenu_Opening(object sender, CancelEventArgs e)
		{
			// Resettability is judged against the parent grid item's value, the object that owns
			// the property. Nothing selected or a category row has nothing to reset.
			GridItem item = propertyGrid.SelectedGridItem;
			resetPropertyToolStripMenuItem.Enabled = item != null && item.PropertyDescriptor != null && item.PropertyDescriptor.CanResetValue(item.Parent.Value);
		}

		/// <summary>
		/// The manager resets the property of the grid item currently selected.
		/// </summary>
		private void resetPropertyToolStripMenuItem_Click(object sender, EventArgs e)
		{
			_fhm.ResetSelectedProperty();
		}

		/// <summary>
		/// While the grid has focus, Delete is disabled so the key edits text instead of removing
		/// the selected component.
		/// </summary>
		private void propertyGrid_Enter(object sender, EventArgs e)
		{
			StartCantDelete();
		}

		private void propertyGrid_Leave(object sender, EventArgs e)
		{
			StopCantDelete();
		}

		/// <summary>
		/// A definition change alters the OSD extension, for example from "*.xsosd" to
		/// "*.wide.xsosd", so the filter is rebuilt.
		/// </summary>
		private void FormHostManager_DefinitionChanged(object sender, EventArgs e)
		{
			SetSaveExt();
		}

		/// <summary>
		/// Any change reported by the manager marks the skin dirty and refreshes the title and
		/// menus.
		/// </summary>
		private void FormHostManager_NeedSave(object sender, EventArgs e)
		{
			_needSave = true;
			SetFormTitle();
			SetEnables();
		}

		/// <summary>
		/// Brings forward the tab that holds the newly selected component. The tab-change handler
		/// is detached during the switch, because it would select that tab's stored component and
		/// move focus, replacing the selection just made.
		/// </summary>
		private void FormHostManager_SelectedChanged(object sender, SelectedChangedEventArgs e)
		{
			foreach (TabPage tabPage in tabControl.TabPages)
			{
				FormHost formHost = (FormHost)tabPage.Tag;
				if (formHost.ContainsComponentHost(e.ComponentHost))
				{
					if (tabControl.SelectedTab != tabPage)
					{
						tabControl.SelectedIndexChanged -= new EventHandler(tabControl_SelectedIndexChanged);
						tabControl.SelectedTab = tabPage;
						tabControl.SelectedIndexChanged += new EventHandler(tabControl_SelectedIndexChanged);
					}
					break;
				}
			}
		}

		/// <summary>
		/// Recomputes the dirty flag after each history step. For example, after saving at node A,
		/// an edit to node B marks the skin dirty, and a step that makes A current again clears the
		/// mark.
		/// </summary>
		private void RudoTree_Done(object sender, DoneEventArgs e)
		{
			if (_fhm.RudoTree.CurrentNode == _lastSaveNode)
			{
				_needSave = false;
				SetFormTitle();
			}
			else
			{
				_needSave = true;
				SetFormTitle();
			}
		}

		private void openappFileMenuItem_Click(object sender, EventArgs e)
		{
			ShowOpenApplication();
		}
		
		private void newFileMenuItem_Click(object sender, EventArgs e)
		{
			ShowNewSkin();
		}

		private void openFileMenuItem_Click(object sender, EventArgs e)
		{
			ShowOpenSkin();
		}

		/// <summary>
		/// Saves to the known file, or asks for a name when the skin has not yet been opened from
		/// or saved to one.
		/// </summary>
		private void saveFileMenuItem_Click(object sender, EventArgs e)
		{
			if (_skinFileName == null || _skinFileName == string.Empty)
				ShowSaveDialog();
			else
				SaveSkin(_skinFileName);
		}
		
		private void saveasFileMenuItem_Click(object sender, EventArgs e)
		{
			ShowSaveDialog();
		}

		private void savescreenshotFileMenuItem_Click(object sender, EventArgs e)
		{
			ShowSaveScreenshotDialog();
		}

		private void infoFileMenuItem_Click(object sender, EventArgs e)
		{
			ShowInfoDialog();
		}
		
		private void editMenuItem_DropDownOpening(object sender, EventArgs e)
		{
			SetEnables();
		}

		private void undoEditMenuItem_Click(object sender, EventArgs e)
		{
			Undo();
		}

		private void redoEditMenuItem_Click(object sender, EventArgs e)
		{
			Redo();
		}

		private void viewEditMenuItem_Click(object sender, EventArgs e)
		{
			ShowRudoDialog();
		}

		private void copyEditMenuItem_Click(object sender, EventArgs e)
		{
			ComponentHost componentHost = GetSelectedTreeComponent();
			FormHost formHost = _fhm.GetFormHost(componentHost);
			formHost.CopyProperties(componentHost);
		}

		private void applyEditMenuItem_Click(object sender, EventArgs e)
		{
			ComponentHost componentHost = GetSelectedTreeComponent();
			FormHost formHost = _fhm.GetFormHost(componentHost);
			formHost.ApplyProperties(componentHost);
		}
		
		private void editcopiedEditMenuItem_Click(object sender, EventArgs e)
		{
			ShowEditCopiedProperties();
		}
		
		private void cutEditMenuItem_Click(object sender, EventArgs e)
		{
			ComponentHost componentHost = GetSelectedTreeComponent();
			FormHost formHost = _fhm.GetFormHost(componentHost);
			formHost.Cut(componentHost);
		}

		/// <summary>
		/// Passing null to Cut cancels the pending cut on that host.
		/// </summary>
		private void cancelcutEditMenuItem_Click(object sender, EventArgs e)
		{
			ComponentHost selectedTreeComponent = GetSelectedTreeComponent();
			FormHost formHost = _fhm.GetFormHost(selectedTreeComponent);
			formHost.Cut(null);
		}

		private void pasteEditMenuItem_Click(object sender, EventArgs e)
		{
			Paste();
		}

		private void deleteEditMenuItem_Click(object sender, EventArgs e)
		{
			ComponentHost componentHost = GetSelectedTreeComponent();
			FormHost formHost = _fhm.GetFormHost(componentHost);
			formHost.Delete(componentHost);
		}
		
		private void viewMenuItem_DropDownOpening(object sender, EventArgs e)
		{
			SetEnables();
		}

		private void testformViewMenuItem_Click(object sender, EventArgs e)
		{
			TestCurrentForm();
		}

		private void closeformsViewMenuItem_Click(object sender, EventArgs e)
		{
			_fhm.CloseAllTestForm();
		}
		
		private void findViewMenuItem_Click(object sender, EventArgs e)
		{
			ShowFindComponent();
		}

		private void definitionItem_CheckedChanged(object sender, EventArgs e)
		{
			SkinDefinition definition = (SkinDefinition)((ToolStripMenuItem)sender).Tag;
		}

		private void refreshMenuItem_Click(object sender, EventArgs e)
		{
			FormHost formHost = GetCurrentFormHost();
			if (formHost != null)
				formHost.Refresh();
		}

		private void loadTVScreenshotMenuItem_Click(object sender, EventArgs e)
		{
			ShowLoadTVScreenshotDialog();
		}

		private void toolsMenuItem_DropDownOpening(object sender, EventArgs e)
		{
			SetEnables();
		}

		private void exportToolsMenuItem_Click(object sender, EventArgs e)
		{
			ExportToFolder();
		}
		
		private void importToolsMenuItem_Click(object sender, EventArgs e)
		{
			ImportFromFolder();
		}
		
		private void abouteHelpMenuItem_Click(object sender, EventArgs e)
		{
			ShowAboutBox();
		}
		
		private void tofrontTreeMenuItem_Click(object sender, EventArgs e)
		{
			ComponentHost componentHost = GetSelectedTreeComponent();
			FormHost formHost = _fhm.GetFormHost(componentHost);
			formHost.BringToFront(componentHost);
		}
		
		private void tobackTreeMenuItem_Click(object sender, EventArgs e)
		{
			ComponentHost componentHost = GetSelectedTreeComponent();
			FormHost formHost = _fhm.GetFormHost(componentHost);
			formHost.SendToBack(componentHost);
		}
		
		private void copypropTreeMenuItem_Click(object sender, EventArgs e)
		{
			ComponentHost componentHost = GetSelectedTreeComponent();
			FormHost formHost = _fhm.GetFormHost(componentHost);
			formHost.CopyProperties(componentHost);
		}
		
		private void applypropTreeMenuItem_Click(object sender, EventArgs e)
		{
			ComponentHost componentHost = GetSelectedTreeComponent();
			FormHost formHost = _fhm.GetFormHost(componentHost);
			formHost.ApplyProperties(componentHost);
		}
		
		/// <summary>
		/// Starts in-place editing of the node; BeforeLabelEdit and AfterLabelEdit decide whether
		/// it is allowed and applied.
		/// </summary>
		private void renameTreeMenuItem_Click(object sender, EventArgs e)
		{
			treeView.SelectedNode.BeginEdit();
		}

		private void cutTreeMenuItem_Click(object sender, EventArgs e)
		{
			ComponentHost componentHost = GetSelectedTreeComponent();
			FormHost formHost = _fhm.GetFormHost(componentHost);
			formHost.Cut(componentHost);
		}

		private void pasteTreeMenuItem_Click(object sender, EventArgs e)
		{
			Paste();
		}
		
		private void deleteTreeMenuItem_Click(object sender, EventArgs e)
		{
			ComponentHost componentHost = GetSelectedTreeComponent();
			FormHost formHost = _fhm.GetFormHost(componentHost);
			formHost.Delete(componentHost);
		}
		
		private void restoreTreeMenuItem_Click(object sender, EventArgs e)
		{
			ComponentHost componentHost = GetSelectedTreeComponent();
			FormHost formHost = _fhm.GetFormHost(componentHost);
			formHost.Restore(componentHost);
		}

		/// <summary>
		/// Selects the shown tab's stored component, focuses the page control's first child and
		/// refreshes the host. The previously active control is then restored, so switching tabs
		/// does not move keyboard focus.
		/// </summary>
		private void tabControl_SelectedIndexChanged(object sender, EventArgs e)
		{
			Control activeControl = this.ActiveControl;
			TabPage tabPage = tabControl.SelectedTab;
			if (tabPage != null)
			{
				FormHost formHost = (FormHost)tabPage.Tag;
				if (formHost != null && formHost.SelectedComponentHost != null)
				{
					_fhm.Select(formHost.SelectedComponentHost);
					tabPage.Controls[0].Controls[0].Focus();
					formHost.Refresh();
				}
			}
			this.ActiveControl = activeControl;
		}

		/// <summary>
		/// A tree view does not select a node on right-click by itself, so the clicked node is
		/// selected here and the context menu acts on it.
		/// </summary>
		private void treeView_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
		{
			this.treeView.SelectedNode = e.Node;
		}
		/// <summary>
		/// Each generated Add item carries the component Type in its Tag; the new component goes
		/// under the selected one at (0, 0) with a size of 50 by 50.
		/// </summary>
		private void addMenuItem_Click(object sender, EventArgs e)
		{
			Type type = (Type)((ToolStripMenuItem)sender).Tag;

			ComponentHost parent = GetSelectedTreeComponent();
			FormHost parentFormHost = _fhm.GetFormHost(parent);
			Point location = new Point(0, 0);
			Size size = new Size(50, 50);

			parentFormHost.AddComponent(parent, type, location, size);
		}

		/// <summary>
		/// Applies an in-place rename. A name used by another component in the same host is refused
		/// with a message, and an empty name is refused silently. A null label, given when the edit
		/// is cancelled, changes nothing. Delete is re-enabled in every case.
		/// </summary>
		private void treeView_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
		{
			ComponentHost componentHost = (ComponentHost)e.Node.Tag;
			FormHost formHost = _fhm.GetFormHost(componentHost);
			// The own-name test lets the user confirm the unchanged name without a clash message.
			if (formHost.ExistName(e.Label) && componentHost.Name != e.Label)
			{
				MessageBox.Show("Component '" + e.Label + "' already exist.", "SkinEditor");
				e.CancelEdit = true;
			}
			else if (e.Label == "")
			{
				e.CancelEdit = true;
			}
			else
			{
				if (e.Label != null)
				{
					formHost.Rename(componentHost, e.Label);
				}
			}
			StopCantDelete();
		}

		/// <summary>
		/// Blocks editing of components that cannot be renamed. For the others, Delete is disabled
		/// until editing ends, so the key removes text in the label instead of the component.
		/// </summary>
		private void treeView_BeforeLabelEdit(object sender, NodeLabelEditEventArgs e)
		{
			ComponentHost componentHost = (ComponentHost)e.Node.Tag;
			e.CancelEdit = !componentHost.CanRename;
			if (componentHost.CanRename)
			{
				StartCantDelete();
			}
		}

		/// <summary>
		/// Refuses to close during long work. Otherwise unsaved changes must be saved or declined,
		/// and Cancel keeps the window open. Test forms are closed on every call, including when
		/// the close is cancelled.
		/// </summary>
		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			if (!_canClose)
			{
				e.Cancel = true;
			}
			else
			{
				if (_needSave)
					if (ShowNeedSaveDialog() == DialogResult.Cancel)
						e.Cancel = true;
			}

			_fhm.CloseAllTestForm();

			base.OnFormClosing(e);
		}

		/// <summary>
		/// Only one test form is shown at a time: all are closed before the selected tab's form is
		/// shown.
		/// </summary>
		private void TestCurrentForm()
		{
			this._fhm.CloseAllTestForm();
			((FormHost)this.tabControl.SelectedTab.Tag).ShowTestForm();
		}

		/// <summary>
		/// Opens the preset application, if any, and then a skin named on the command line. If
		/// opening the application throws, the method returns after the finally block restores the
		/// cursor, and the command line is not read.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			if (DefaultSkinAppInfo != null)
			{
				BeginLongAction();
				try
				{
					OpenApplication(DefaultSkinAppInfo);
				}
				catch
				{
					return;
				}
				finally
				{
					EndLongAction();
				}
			}

			//
			// open skin (*.xskin|*.xsosd) in 'Open With...' mode
			string[] arguments = Environment.GetCommandLineArgs();
			// Looks for the argument naming the editor's executable and takes the next one as the
			// skin path. "C:\Tools\SkinEditor.exe" followed by "blue.xskin" opens
			// "Skins/blue.xskin" relative to the working directory, while "D:\Skins\blue.xskin" is
			// opened as given.
			for (int k = 0; k < arguments.Length; k++)
			{
				if (arguments[k].ToLower().Contains("skineditor.exe"))
				{
					k += 1;
					if (k >= arguments.Length) break;
					string path = arguments[k];

					string[] dirs = path.Split('\\', '/');
					bool existDirectory = false;
					if (dirs.Length > 1)
						existDirectory = true;

					string fileName = dirs[dirs.Length - 1];
					string[] items = fileName.Split('.');
					// The extension test is case-sensitive, so "blue.XSKIN" is ignored and nothing
					// opens.
					if (items[items.Length - 1] != "xskin" && items[items.Length - 1] != "xsosd") break;

					// OpenSkin reads the open application's forms, so this path relies on the
					// preset application opened above.
					if (existDirectory)
					{
						OpenSkin(path);
					}
					else
					{
						OpenSkin("Skins/" + fileName);
					}
					return;
				}
			}
		}

		/// <summary>
		/// Builds the Save as filter. GUI skins use "*.xskin". OSD skins use "*.xsosd", with the
		/// lower-cased definition name inserted when one is set: a definition named "Wide" gives
		/// "OSD Skins (*.wide.xsosd)|*.wide.xsosd". The dialog allows multi-dotted extensions, so
		/// the whole double extension applies.
		/// </summary>
		private void SetSaveExt()
		{
			if (_isOSDMode)
			{
				string mask = "*";
				if (_fhm.Definition != SkinDefinition.Undefined)
				{
					mask += "." + _fhm.Definition.Name.ToLower();
				}
				mask += ".xsosd";

				string filter = "OSD Skins (" + mask + ")";
				saveasFileDialog.Filter = filter + "|" + mask;
			}
			else
			{
				saveasFileDialog.Filter = "GUI Skins (*.xskin)|*.xskin";
			}
		}

		/// <summary>
		/// Writes the mode string that matches the OSD flag into the skin information, when there
		/// is one.
		/// </summary>
		private void SetSkinInfoMode()
		{
			if (_skinInfo != null)
			{
				if (_isOSDMode)
				{
					_skinInfo.Mode = SKINMODE_OSD;
				}
				else
				{
					_skinInfo.Mode = SKINMODE_GUI;
				}
			}
		}

		/// <summary>
		/// Builds the title from the executing assembly's name, the last file in parentheses, the
		/// definition name for OSD skins and an asterisk when dirty, e.g. "Name (C:\skins\a.xsosd)
		/// Wide *". When the skin is clean it also records the current history node as the last
		/// saved one, which RudoTree_Done compares against.
		/// </summary>
		private void SetFormTitle()
		{
			string title = Assembly.GetExecutingAssembly().GetName().Name + " ";
			if (_lastOpenedFile != null && _lastOpenedFile != "")
			{
				title += "(" + _lastOpenedFile + ")";
			}
			if (_isOSDMode)
			{
				title += " " + _fhm.Definition.Name;
			}
			if (_lastOpenedFile != null && _lastOpenedFile != "" && _needSave)
			{
				title += " *";
			}
			Text = title;
			if (!_needSave)
				_lastSaveNode = _fhm.RudoTree.CurrentNode;
		}

		/// <summary>
		/// Cleared while the property grid or a label editor has focus; SetEnables folds it into
		/// the Edit menu's Delete item, so reopening that menu does not re-enable the key.
		/// </summary>
		private bool _canDelete = true;

		private void StartCantDelete()
		{
			_canDelete = false;
			deleteEditMenuItem.Enabled = false; 
			deleteTreeMenuItem.Enabled = false;
		}

		/// <summary>
		/// Restores Delete from the selected component's own permission; with no component
		/// selected, both items keep their current state.
		/// </summary>
		private void StopCantDelete()
		{
			_canDelete = true;
			ComponentHost selectedComponent = GetSelectedTreeComponent();
			if (selectedComponent != null && selectedComponent.Component != null)
			{
				deleteEditMenuItem.Enabled = selectedComponent.CanDelete;
				deleteTreeMenuItem.Enabled = selectedComponent.CanDelete;
			}
		}

		#endregion

		#region Windows Form Designer generated code
		// NOTE: The following procedure is required by the Windows Form Designer
		// It can be modified using the Windows Form Designer.
		// Do not modify it using the code editor.
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
			this.rightPanel = new System.Windows.Forms.Panel();
			this.treePanel = new System.Windows.Forms.Panel();
			this.treeView = new DaldeRix.Skins.SkinTreeView();
			this.treeContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.tofrontTreeMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.tobackTreeMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
			this.copypropTreeMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.applypropTreeMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
			this.renameTreeMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
			this.addTreeMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.cutTreeMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.pasteTreeMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.deleteTreeMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.restoreTreeMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.splitter2 = new System.Windows.Forms.Splitter();
			this.propertyPanel = new System.Windows.Forms.Panel();
			this.typeTextBox = new System.Windows.Forms.TextBox();
			this.propertyGrid = new System.Windows.Forms.PropertyGrid();
			this.propertyContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.resetPropertyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.comboBox = new System.Windows.Forms.ComboBox();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.menuStrip = new System.Windows.Forms.MenuStrip();
			this.fileMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.openappFileMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.newFileMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.openFileMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.saveFileMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.saveasFileMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.savescreenshotFileMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.infoFileMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.editMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.undoEditMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.redoEditMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.viewEditMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.copyEditMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.applyEditMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.editcopiedEditMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
			this.addEditMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.cutEditMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.cancelcutEditMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.pasteEditMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.deleteEditMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.viewMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.testformViewMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.closeformsViewMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
			this.findViewMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
			this.loadTVScreenshotMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.refreshMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.exportToolsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.importToolsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.helpMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.abouteHelpMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.statusStrip = new System.Windows.Forms.StatusStrip();
			this.toolStripProgressBar1 = new System.Windows.Forms.ToolStripProgressBar();
			this.memoryStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
			this.openApplicationDialog = new System.Windows.Forms.OpenFileDialog();
			this.saveasFileDialog = new System.Windows.Forms.SaveFileDialog();
			this.tabControl = new System.Windows.Forms.TabControl();
			this.openSkinFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
			this.loadTVScreenshotDialog = new System.Windows.Forms.OpenFileDialog();
			this.rightPanel.SuspendLayout();
			this.treePanel.SuspendLayout();
			this.treeContextMenu.SuspendLayout();
			this.propertyPanel.SuspendLayout();
			this.propertyContextMenu.SuspendLayout();
			this.menuStrip.SuspendLayout();
			this.statusStrip.SuspendLayout();
			this.SuspendLayout();
			// 
			// rightPanel
			// 
			this.rightPanel.Controls.Add(this.treePanel);
			this.rightPanel.Controls.Add(this.splitter2);
			this.rightPanel.Controls.Add(this.propertyPanel);
			this.rightPanel.Dock = System.Windows.Forms.DockStyle.Right;
			this.rightPanel.Location = new System.Drawing.Point(481, 28);
			this.rightPanel.Name = "rightPanel";
			this.rightPanel.Size = new System.Drawing.Size(300, 415);
			this.rightPanel.TabIndex = 0;
			// 
			// treePanel
			// 
			this.treePanel.Controls.Add(this.treeView);
			this.treePanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.treePanel.Location = new System.Drawing.Point(0, 0);
			this.treePanel.Name = "treePanel";
			this.treePanel.Size = new System.Drawing.Size(300, 85);
			this.treePanel.TabIndex = 2;
			// 
			// treeView
			// 
			this.treeView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.treeView.ContextMenuStrip = this.treeContextMenu;
			this.treeView.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawText;
			this.treeView.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.treeView.FullRowBackground = true;
			this.treeView.FullRowSelect = true;
			this.treeView.LabelEdit = true;
			this.treeView.Location = new System.Drawing.Point(0, 2);
			this.treeView.MinusImage = global::DaldeRix.SkinEditor.Properties.Resources.minus;
			this.treeView.MultiSelect = DaldeRix.Skins.TreeViewMultiSelect.None;
			this.treeView.Name = "treeView";
			this.treeView.PlusImage = global::DaldeRix.SkinEditor.Properties.Resources.pluse;
			this.treeView.Size = new System.Drawing.Size(297, 82);
			this.treeView.StyleMode = DaldeRix.Skins.TreeStyleMode.LinesAndPlusMinusPictures;
			this.treeView.TabIndex = 0;
			this.treeView.UnselnodeBorderColor = System.Drawing.Color.Black;
			this.treeView.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.treeView_AfterLabelEdit);
			this.treeView.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeView_NodeMouseClick);
			this.treeView.BeforeLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.treeView_BeforeLabelEdit);
			// 
			// treeContextMenu
			// 
			this.treeContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tofrontTreeMenuItem,
            this.tobackTreeMenuItem,
            this.toolStripSeparator5,
            this.copypropTreeMenuItem,
            this.applypropTreeMenuItem,
            this.toolStripSeparator6,
            this.renameTreeMenuItem,
            this.toolStripSeparator7,
            this.addTreeMenuItem,
            this.cutTreeMenuItem,
            this.pasteTreeMenuItem,
            this.deleteTreeMenuItem,
            this.restoreTreeMenuItem});
			this.treeContextMenu.Name = "treeContextMenu";
			this.treeContextMenu.Size = new System.Drawing.Size(189, 262);
			this.treeContextMenu.Opening += new System.ComponentModel.CancelEventHandler(this.treeContextMenu_Opening);
			// 
			// tofrontTreeMenuItem
			// 
			this.tofrontTreeMenuItem.Image = global::DaldeRix.SkinEditor.Properties.Resources.BringToFront;
			this.tofrontTreeMenuItem.ImageTransparentColor = System.Drawing.Color.Fuchsia;
			this.tofrontTreeMenuItem.Name = "tofrontTreeMenuItem";
			this.tofrontTreeMenuItem.Size = new System.Drawing.Size(188, 24);
			this.tofrontTreeMenuItem.Text = "Bring to Front";
			this.tofrontTreeMenuItem.Click += new System.EventHandler(this.tofrontTreeMenuItem_Click);
			// 
			// tobackTreeMenuItem
			// 
			this.tobackTreeMenuItem.Image = global::DaldeRix.SkinEditor.Properties.Resources.SendToFront;
			this.tobackTreeMenuItem.ImageTransparentColor = System.Drawing.Color.Fuchsia;
			this.tobackTreeMenuItem.Name = "tobackTreeMenuItem";
			this.tobackTreeMenuItem.Size = new System.Drawing.Size(188, 24);
			this.tobackTreeMenuItem.Text = "Send to Back";
			this.tobackTreeMenuItem.Click += new System.EventHandler(this.tobackTreeMenuItem_Click);
			// 
			// toolStripSeparator5
			// 
			this.toolStripSeparator5.Name = "toolStripSeparator5";
			this.toolStripSeparator5.Size = new System.Drawing.Size(185, 6);
			// 
			// copypropTreeMenuItem
			// 
			this.copypropTreeMenuItem.Name = "copypropTreeMenuItem";
			this.copypropTreeMenuItem.Size = new System.Drawing.Size(188, 24);
			this.copypropTreeMenuItem.Text = "Copy Properties";
			this.copypropTreeMenuItem.Click += new System.EventHandler(this.copypropTreeMenuItem_Click);
			// 
			// applypropTreeMenuItem
			// 
			this.applypropTreeMenuItem.Name = "applypropTreeMenuItem";
			this.applypropTreeMenuItem.Size = new System.Drawing.Size(188, 24);
			this.applypropTreeMenuItem.Text = "Apply Properties";
			this.applypropTreeMenuItem.Click += new System.EventHandler(this.applypropTreeMenuItem_Click);
			// 
			// toolStripSeparator6
			// 
			this.toolStripSeparator6.Name = "toolStripSeparator6";
			this.toolStripSeparator6.Size = new System.Drawing.Size(185, 6);
			// 
			// renameTreeMenuItem
			// 
			this.renameTreeMenuItem.Name = "renameTreeMenuItem";
			this.renameTreeMenuItem.Size = new System.Drawing.Size(188, 24);
			this.renameTreeMenuItem.Text = "Rename";
			this.renameTreeMenuItem.Click += new System.EventHandler(this.renameTreeMenuItem_Click);
			// 
			// toolStripSeparator7
			// 
			this.toolStripSeparator7.Name = "toolStripSeparator7";
			this.toolStripSeparator7.Size = new System.Drawing.Size(185, 6);
			// 
			// addTreeMenuItem
			// 
			this.addTreeMenuItem.Name = "addTreeMenuItem";
			this.addTreeMenuItem.Size = new System.Drawing.Size(188, 24);
			this.addTreeMenuItem.Text = "Add Component";
			// 
			// cutTreeMenuItem
			// 
			this.cutTreeMenuItem.Image = global::DaldeRix.SkinEditor.Properties.Resources.Cut;
			this.cutTreeMenuItem.ImageTransparentColor = System.Drawing.Color.Fuchsia;
			this.cutTreeMenuItem.Name = "cutTreeMenuItem";
			this.cutTreeMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.X)));
			this.cutTreeMenuItem.Size = new System.Drawing.Size(188, 24);
			this.cutTreeMenuItem.Text = "Cut";
			this.cutTreeMenuItem.Click += new System.EventHandler(this.cutTreeMenuItem_Click);
			// 
			// pasteTreeMenuItem
			// 
			this.pasteTreeMenuItem.Image = global::DaldeRix.SkinEditor.Properties.Resources.Paste;
			this.pasteTreeMenuItem.ImageTransparentColor = System.Drawing.Color.Fuchsia;
			this.pasteTreeMenuItem.Name = "pasteTreeMenuItem";
			this.pasteTreeMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.V)));
			this.pasteTreeMenuItem.Size = new System.Drawing.Size(188, 24);
			this.pasteTreeMenuItem.Text = "Paste";
			this.pasteTreeMenuItem.Click += new System.EventHandler(this.pasteTreeMenuItem_Click);
			// 
			// deleteTreeMenuItem
			// 
			this.deleteTreeMenuItem.Image = global::DaldeRix.SkinEditor.Properties.Resources.Delete;
			this.deleteTreeMenuItem.ImageTransparentColor = System.Drawing.Color.Fuchsia;
			this.deleteTreeMenuItem.Name = "deleteTreeMenuItem";
			this.deleteTreeMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Delete;
			this.deleteTreeMenuItem.Size = new System.Drawing.Size(188, 24);
			this.deleteTreeMenuItem.Text = "Delete";
			this.deleteTreeMenuItem.Click += new System.EventHandler(this.deleteTreeMenuItem_Click);
			// 
			// restoreTreeMenuItem
			// 
			this.restoreTreeMenuItem.Name = "restoreTreeMenuItem";
			this.restoreTreeMenuItem.Size = new System.Drawing.Size(188, 24);
			this.restoreTreeMenuItem.Text = "Restore";
			this.restoreTreeMenuItem.Click += new System.EventHandler(this.restoreTreeMenuItem_Click);
			// 
			// splitter2
			// 
			this.splitter2.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.splitter2.Location = new System.Drawing.Point(0, 85);
			this.splitter2.Name = "splitter2";
			this.splitter2.Size = new System.Drawing.Size(300, 5);
			this.splitter2.TabIndex = 1;
			this.splitter2.TabStop = false;
			// 
			// propertyPanel
			// 
			this.propertyPanel.Controls.Add(this.typeTextBox);
			this.propertyPanel.Controls.Add(this.propertyGrid);
			this.propertyPanel.Controls.Add(this.comboBox);
			this.propertyPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.propertyPanel.Location = new System.Drawing.Point(0, 90);
			this.propertyPanel.Name = "propertyPanel";
			this.propertyPanel.Size = new System.Drawing.Size(300, 325);
			this.propertyPanel.TabIndex = 0;
			// 
			// typeTextBox
			// 
			this.typeTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.typeTextBox.Location = new System.Drawing.Point(0, 30);
			this.typeTextBox.Name = "typeTextBox";
			this.typeTextBox.ReadOnly = true;
			this.typeTextBox.Size = new System.Drawing.Size(298, 22);
			this.typeTextBox.TabIndex = 2;
			this.typeTextBox.TabStop = false;
			// 
			// propertyGrid
			// 
			this.propertyGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.propertyGrid.ContextMenuStrip = this.propertyContextMenu;
			this.propertyGrid.Location = new System.Drawing.Point(0, 59);
			this.propertyGrid.Name = "propertyGrid";
			this.propertyGrid.PropertySort = System.Windows.Forms.PropertySort.Alphabetical;
			this.propertyGrid.Size = new System.Drawing.Size(297, 263);
			this.propertyGrid.TabIndex = 1;
			this.propertyGrid.Leave += new System.EventHandler(this.propertyGrid_Leave);
			this.propertyGrid.Enter += new System.EventHandler(this.propertyGrid_Enter);
			// 
			// propertyContextMenu
			// 
			this.propertyContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.resetPropertyToolStripMenuItem});
			this.propertyContextMenu.Name = "propertyContextMenu";
			this.propertyContextMenu.Size = new System.Drawing.Size(115, 28);
			this.propertyContextMenu.Opening += new System.ComponentModel.CancelEventHandler(this.propertyContextMenu_Opening);
			// 
			// resetPropertyToolStripMenuItem
			// 
			this.resetPropertyToolStripMenuItem.Name = "resetPropertyToolStripMenuItem";
			this.resetPropertyToolStripMenuItem.Size = new System.Drawing.Size(114, 24);
			this.resetPropertyToolStripMenuItem.Text = "Reset";
			this.resetPropertyToolStripMenuItem.Click += new System.EventHandler(this.resetPropertyToolStripMenuItem_Click);
			// 
			// comboBox
			// 
			this.comboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.comboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox.FormattingEnabled = true;
			this.comboBox.Location = new System.Drawing.Point(0, 0);
			this.comboBox.Name = "comboBox";
			this.comboBox.Size = new System.Drawing.Size(297, 24);
			this.comboBox.TabIndex = 0;
			this.comboBox.SelectedIndexChanged += new System.EventHandler(this.comboBox_SelectedIndexChanged);
			// 
			// splitter1
			// 
			this.splitter1.Dock = System.Windows.Forms.DockStyle.Right;
			this.splitter1.Location = new System.Drawing.Point(476, 28);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(5, 415);
			this.splitter1.TabIndex = 1;
			this.splitter1.TabStop = false;
			// 
			// menuStrip
			// 
			this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileMenuItem,
            this.editMenuItem,
            this.viewMenuItem,
            this.toolsMenuItem,
            this.helpMenuItem});
			this.menuStrip.Location = new System.Drawing.Point(0, 0);
			this.menuStrip.Name = "menuStrip";
			this.menuStrip.Size = new System.Drawing.Size(781, 28);
			this.menuStrip.TabIndex = 3;
			this.menuStrip.Text = "menuStrip1";
			// 
			// fileMenuItem
			// 
			this.fileMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openappFileMenuItem,
            this.toolStripSeparator1,
            this.newFileMenuItem,
            this.openFileMenuItem,
            this.saveFileMenuItem,
            this.saveasFileMenuItem,
            this.savescreenshotFileMenuItem,
            this.toolStripSeparator2,
            this.infoFileMenuItem});
			this.fileMenuItem.Name = "fileMenuItem";
			this.fileMenuItem.Size = new System.Drawing.Size(44, 24);
			this.fileMenuItem.Text = "File";
			this.fileMenuItem.DropDownOpening += new System.EventHandler(this.fileMenuItem_DropDownOpening);
			// 
			// openappFileMenuItem
			// 
			this.openappFileMenuItem.Name = "openappFileMenuItem";
			this.openappFileMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O)));
			this.openappFileMenuItem.Size = new System.Drawing.Size(246, 24);
			this.openappFileMenuItem.Text = "Open application";
			this.openappFileMenuItem.Click += new System.EventHandler(this.openappFileMenuItem_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(243, 6);
			// 
			// newFileMenuItem
			// 
			this.newFileMenuItem.Name = "newFileMenuItem";
			this.newFileMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N)));
			this.newFileMenuItem.Size = new System.Drawing.Size(246, 24);
			this.newFileMenuItem.Text = "New skin";
			this.newFileMenuItem.Click += new System.EventHandler(this.newFileMenuItem_Click);
			// 
			// openFileMenuItem
			// 
			this.openFileMenuItem.Name = "openFileMenuItem";
			this.openFileMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift) 
            | System.Windows.Forms.Keys.O)));
			this.openFileMenuItem.Size = new System.Drawing.Size(246, 24);
			this.openFileMenuItem.Text = "Open skin";
			this.openFileMenuItem.Click += new System.EventHandler(this.openFileMenuItem_Click);
			// 
			// saveFileMenuItem
			// 
			this.saveFileMenuItem.Name = "saveFileMenuItem";
			this.saveFileMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
			this.saveFileMenuItem.Size = new System.Drawing.Size(246, 24);
			this.saveFileMenuItem.Text = "Save";
			this.saveFileMenuItem.Click += new System.EventHandler(this.saveFileMenuItem_Click);
			// 
			// saveasFileMenuItem
			// 
			this.saveasFileMenuItem.Name = "saveasFileMenuItem";
			this.saveasFileMenuItem.Size = new System.Drawing.Size(246, 24);
			this.saveasFileMenuItem.Text = "Save as";
			this.saveasFileMenuItem.Click += new System.EventHandler(this.saveasFileMenuItem_Click);
			// 
			// savescreenshotFileMenuItem
			// 
			this.savescreenshotFileMenuItem.Name = "savescreenshotFileMenuItem";
			this.savescreenshotFileMenuItem.Size = new System.Drawing.Size(246, 24);
			this.savescreenshotFileMenuItem.Text = "Save screenshot";
			this.savescreenshotFileMenuItem.Click += new System.EventHandler(this.savescreenshotFileMenuItem_Click);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(243, 6);
			// 
			// infoFileMenuItem
			// 
			this.infoFileMenuItem.Name = "infoFileMenuItem";
			this.infoFileMenuItem.Size = new System.Drawing.Size(246, 24);
			this.infoFileMenuItem.Text = "Skin information";
			this.infoFileMenuItem.Click += new System.EventHandler(this.infoFileMenuItem_Click);
			// 
			// editMenuItem
			// 
			this.editMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.undoEditMenuItem,
            this.redoEditMenuItem,
            this.viewEditMenuItem,
            this.toolStripSeparator3,
            this.copyEditMenuItem,
            this.applyEditMenuItem,
            this.editcopiedEditMenuItem,
            this.toolStripSeparator8,
            this.addEditMenuItem,
            this.cutEditMenuItem,
            this.cancelcutEditMenuItem,
            this.pasteEditMenuItem,
            this.deleteEditMenuItem});
			this.editMenuItem.Name = "editMenuItem";
			this.editMenuItem.Size = new System.Drawing.Size(47, 24);
			this.editMenuItem.Text = "Edit";
			this.editMenuItem.DropDownOpening += new System.EventHandler(this.editMenuItem_DropDownOpening);
			// 
			// undoEditMenuItem
			// 
			this.undoEditMenuItem.Name = "undoEditMenuItem";
			this.undoEditMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Z)));
			this.undoEditMenuItem.Size = new System.Drawing.Size(227, 24);
			this.undoEditMenuItem.Text = "Undo";
			this.undoEditMenuItem.Click += new System.EventHandler(this.undoEditMenuItem_Click);
			// 
			// redoEditMenuItem
			// 
			this.redoEditMenuItem.Name = "redoEditMenuItem";
			this.redoEditMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Y)));
			this.redoEditMenuItem.Size = new System.Drawing.Size(227, 24);
			this.redoEditMenuItem.Text = "Redo";
			this.redoEditMenuItem.Click += new System.EventHandler(this.redoEditMenuItem_Click);
			// 
			// viewEditMenuItem
			// 
			this.viewEditMenuItem.Name = "viewEditMenuItem";
			this.viewEditMenuItem.Size = new System.Drawing.Size(227, 24);
			this.viewEditMenuItem.Text = "View actions";
			this.viewEditMenuItem.Click += new System.EventHandler(this.viewEditMenuItem_Click);
			// 
			// toolStripSeparator3
			// 
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			this.toolStripSeparator3.Size = new System.Drawing.Size(224, 6);
			// 
			// copyEditMenuItem
			// 
			this.copyEditMenuItem.Name = "copyEditMenuItem";
			this.copyEditMenuItem.Size = new System.Drawing.Size(227, 24);
			this.copyEditMenuItem.Text = "Copy Properties";
			this.copyEditMenuItem.Click += new System.EventHandler(this.copyEditMenuItem_Click);
			// 
			// applyEditMenuItem
			// 
			this.applyEditMenuItem.Name = "applyEditMenuItem";
			this.applyEditMenuItem.Size = new System.Drawing.Size(227, 24);
			this.applyEditMenuItem.Text = "Apply Properties";
			this.applyEditMenuItem.Click += new System.EventHandler(this.applyEditMenuItem_Click);
			// 
			// editcopiedEditMenuItem
			// 
			this.editcopiedEditMenuItem.Name = "editcopiedEditMenuItem";
			this.editcopiedEditMenuItem.Size = new System.Drawing.Size(227, 24);
			this.editcopiedEditMenuItem.Text = "Edit Copied Properties";
			this.editcopiedEditMenuItem.Click += new System.EventHandler(this.editcopiedEditMenuItem_Click);
			// 
			// toolStripSeparator8
			// 
			this.toolStripSeparator8.Name = "toolStripSeparator8";
			this.toolStripSeparator8.Size = new System.Drawing.Size(224, 6);
			// 
			// addEditMenuItem
			// 
			this.addEditMenuItem.Name = "addEditMenuItem";
			this.addEditMenuItem.Size = new System.Drawing.Size(227, 24);
			this.addEditMenuItem.Text = "Add Component";
			// 
			// cutEditMenuItem
			// 
			this.cutEditMenuItem.Image = global::DaldeRix.SkinEditor.Properties.Resources.Cut;
			this.cutEditMenuItem.ImageTransparentColor = System.Drawing.Color.Fuchsia;
			this.cutEditMenuItem.Name = "cutEditMenuItem";
			this.cutEditMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.X)));
			this.cutEditMenuItem.Size = new System.Drawing.Size(227, 24);
			this.cutEditMenuItem.Text = "Cut";
			this.cutEditMenuItem.Click += new System.EventHandler(this.cutEditMenuItem_Click);
			// 
			// cancelcutEditMenuItem
			// 
			this.cancelcutEditMenuItem.Name = "cancelcutEditMenuItem";
			this.cancelcutEditMenuItem.Size = new System.Drawing.Size(227, 24);
			this.cancelcutEditMenuItem.Text = "Cancel Cut";
			this.cancelcutEditMenuItem.Click += new System.EventHandler(this.cancelcutEditMenuItem_Click);
			// 
			// pasteEditMenuItem
			// 
			this.pasteEditMenuItem.Image = global::DaldeRix.SkinEditor.Properties.Resources.Paste;
			this.pasteEditMenuItem.ImageTransparentColor = System.Drawing.Color.Fuchsia;
			this.pasteEditMenuItem.Name = "pasteEditMenuItem";
			this.pasteEditMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.V)));
			this.pasteEditMenuItem.Size = new System.Drawing.Size(227, 24);
			this.pasteEditMenuItem.Text = "Paste";
			this.pasteEditMenuItem.Click += new System.EventHandler(this.pasteEditMenuItem_Click);
			// 
			// deleteEditMenuItem
			// 
			this.deleteEditMenuItem.Image = global::DaldeRix.SkinEditor.Properties.Resources.Delete;
			this.deleteEditMenuItem.ImageTransparentColor = System.Drawing.Color.Fuchsia;
			this.deleteEditMenuItem.Name = "deleteEditMenuItem";
			this.deleteEditMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Delete;
			this.deleteEditMenuItem.Size = new System.Drawing.Size(227, 24);
			this.deleteEditMenuItem.Text = "Delete";
			this.deleteEditMenuItem.Click += new System.EventHandler(this.deleteEditMenuItem_Click);
			// 
			// viewMenuItem
			// 
			this.viewMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.testformViewMenuItem,
            this.closeformsViewMenuItem,
            this.toolStripSeparator4,
            this.findViewMenuItem,
            this.toolStripSeparator9,
            this.loadTVScreenshotMenuItem,
            this.refreshMenuItem});
			this.viewMenuItem.Name = "viewMenuItem";
			this.viewMenuItem.Size = new System.Drawing.Size(53, 24);
			this.viewMenuItem.Text = "View";
			this.viewMenuItem.DropDownOpening += new System.EventHandler(this.viewMenuItem_DropDownOpening);
			// 
			// testformViewMenuItem
			// 
			this.testformViewMenuItem.Name = "testformViewMenuItem";
			this.testformViewMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F5;
			this.testformViewMenuItem.Size = new System.Drawing.Size(275, 24);
			this.testformViewMenuItem.Text = "Test Form";
			this.testformViewMenuItem.Click += new System.EventHandler(this.testformViewMenuItem_Click);
			// 
			// closeformsViewMenuItem
			// 
			this.closeformsViewMenuItem.Name = "closeformsViewMenuItem";
			this.closeformsViewMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Shift | System.Windows.Forms.Keys.F5)));
			this.closeformsViewMenuItem.Size = new System.Drawing.Size(275, 24);
			this.closeformsViewMenuItem.Text = "Close All Test Forms";
			this.closeformsViewMenuItem.Click += new System.EventHandler(this.closeformsViewMenuItem_Click);
			// 
			// toolStripSeparator4
			// 
			this.toolStripSeparator4.Name = "toolStripSeparator4";
			this.toolStripSeparator4.Size = new System.Drawing.Size(272, 6);
			// 
			// findViewMenuItem
			// 
			this.findViewMenuItem.Name = "findViewMenuItem";
			this.findViewMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F)));
			this.findViewMenuItem.Size = new System.Drawing.Size(275, 24);
			this.findViewMenuItem.Text = "Finde Component";
			this.findViewMenuItem.Click += new System.EventHandler(this.findViewMenuItem_Click);
			// 
			// toolStripSeparator9
			// 
			this.toolStripSeparator9.Name = "toolStripSeparator9";
			this.toolStripSeparator9.Size = new System.Drawing.Size(272, 6);
			// 
			// loadTVScreenshotMenuItem
			// 
			this.loadTVScreenshotMenuItem.Name = "loadTVScreenshotMenuItem";
			this.loadTVScreenshotMenuItem.Size = new System.Drawing.Size(275, 24);
			this.loadTVScreenshotMenuItem.Text = "Load TV Screenshot...";
			this.loadTVScreenshotMenuItem.Click += new System.EventHandler(this.loadTVScreenshotMenuItem_Click);
			// 
			// refreshMenuItem
			// 
			this.refreshMenuItem.Name = "refreshMenuItem";
			this.refreshMenuItem.Size = new System.Drawing.Size(275, 24);
			this.refreshMenuItem.Text = "Refresh";
			this.refreshMenuItem.Click += new System.EventHandler(this.refreshMenuItem_Click);
			// 
			// toolsMenuItem
			// 
			this.toolsMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.exportToolsMenuItem,
            this.importToolsMenuItem});
			this.toolsMenuItem.Name = "toolsMenuItem";
			this.toolsMenuItem.Size = new System.Drawing.Size(57, 24);
			this.toolsMenuItem.Text = "Tools";
			this.toolsMenuItem.DropDownOpening += new System.EventHandler(this.toolsMenuItem_DropDownOpening);
			// 
			// exportToolsMenuItem
			// 
			this.exportToolsMenuItem.Name = "exportToolsMenuItem";
			this.exportToolsMenuItem.Size = new System.Drawing.Size(205, 24);
			this.exportToolsMenuItem.Text = "Export to Folder";
			this.exportToolsMenuItem.Click += new System.EventHandler(this.exportToolsMenuItem_Click);
			// 
			// importToolsMenuItem
			// 
			this.importToolsMenuItem.Name = "importToolsMenuItem";
			this.importToolsMenuItem.Size = new System.Drawing.Size(205, 24);
			this.importToolsMenuItem.Text = "Import from Folder";
			this.importToolsMenuItem.Click += new System.EventHandler(this.importToolsMenuItem_Click);
			// 
			// helpMenuItem
			// 
			this.helpMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.abouteHelpMenuItem});
			this.helpMenuItem.Name = "helpMenuItem";
			this.helpMenuItem.Size = new System.Drawing.Size(53, 24);
			this.helpMenuItem.Text = "Help";
			// 
			// abouteHelpMenuItem
			// 
			this.abouteHelpMenuItem.Name = "abouteHelpMenuItem";
			this.abouteHelpMenuItem.Size = new System.Drawing.Size(198, 24);
			this.abouteHelpMenuItem.Text = "Aboute SkinEditor";
			this.abouteHelpMenuItem.Click += new System.EventHandler(this.abouteHelpMenuItem_Click);
			// 
			// statusStrip
			// 
			this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripProgressBar1,
            this.memoryStatusLabel});
			this.statusStrip.Location = new System.Drawing.Point(0, 443);
			this.statusStrip.Name = "statusStrip";
			this.statusStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.ManagerRenderMode;
			this.statusStrip.Size = new System.Drawing.Size(781, 22);
			this.statusStrip.TabIndex = 4;
			this.statusStrip.Text = "statusStrip1";
			// 
			// toolStripProgressBar1
			// 
			this.toolStripProgressBar1.Name = "toolStripProgressBar1";
			this.toolStripProgressBar1.Size = new System.Drawing.Size(150, 16);
			this.toolStripProgressBar1.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
			this.toolStripProgressBar1.Value = 20;
			this.toolStripProgressBar1.Visible = false;
			// 
			// memoryStatusLabel
			// 
			this.memoryStatusLabel.Name = "memoryStatusLabel";
			this.memoryStatusLabel.Size = new System.Drawing.Size(0, 17);
			// 
			// openApplicationDialog
			// 
			this.openApplicationDialog.Filter = "Application (*.exe)|*.exe";
			// 
			// saveasFileDialog
			// 
			this.saveasFileDialog.SupportMultiDottedExtensions = true;
			// 
			// tabControl
			// 
			this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabControl.Location = new System.Drawing.Point(0, 28);
			this.tabControl.Name = "tabControl";
			this.tabControl.SelectedIndex = 0;
			this.tabControl.Size = new System.Drawing.Size(476, 415);
			this.tabControl.TabIndex = 5;
			this.tabControl.SelectedIndexChanged += new System.EventHandler(this.tabControl_SelectedIndexChanged);
			// 
			// openSkinFileDialog
			// 
			this.openSkinFileDialog.Filter = "Skins|*.xskin;*.xsgui;*.xsosd|GUI Skins (*.xskin)|*.xskin|OSD Skins (*.xsosd)|*.xso" +
    "sd";
			// 
			// folderBrowserDialog
			// 
			this.folderBrowserDialog.RootFolder = System.Environment.SpecialFolder.MyComputer;
			// 
			// loadTVScreenshotDialog
			// 
			this.loadTVScreenshotDialog.Filter = "BMP|*.bmp|JPEG|*.jpg|PNG|*.png";
			// 
			// MainForm
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.ClientSize = new System.Drawing.Size(781, 465);
			this.Controls.Add(this.tabControl);
			this.Controls.Add(this.splitter1);
			this.Controls.Add(this.rightPanel);
			this.Controls.Add(this.menuStrip);
			this.Controls.Add(this.statusStrip);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.KeyPreview = true;
			this.MainMenuStrip = this.menuStrip;
			this.Name = "MainForm";
			this.Text = "SkinEditor";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.rightPanel.ResumeLayout(false);
			this.treePanel.ResumeLayout(false);
			this.treeContextMenu.ResumeLayout(false);
			this.propertyPanel.ResumeLayout(false);
			this.propertyPanel.PerformLayout();
			this.propertyContextMenu.ResumeLayout(false);
			this.menuStrip.ResumeLayout(false);
			this.menuStrip.PerformLayout();
			this.statusStrip.ResumeLayout(false);
			this.statusStrip.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
        #endregion
	}
}
