/*
 * Drives the skin editor's main window under xUnit and Windows Forms. Editor builds a MainForm in
 * multi mode with a default application from the test output folder, reads its private fields and
 * calls its private handlers through reflection, and answers modal dialogs either by putting a
 * prepared dialog into the form's field or by polling the open forms with a timer. Each test opens
 * a new GUI or OSD skin through the choose-form dialog, then works on selection, grid edits, menu
 * handlers, undo and redo, save and open, and export and import, checking controls, tree, tabs and
 * the dirty mark. Tests in the assembly never run in parallel, as they share Application's open
 * forms and UI thread. Two tests call libX11 and need an X display.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using DaldeRix.SkinEditor;
using DaldeRix.SkinEditor.Design;
using DaldeRix.Skins;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SkinEditor.Tests
{
	/// <summary>
	/// Drives the editor's main window as Program starts it: multi mode, the stand-in application
	/// opened by default; menu handlers are called through reflection.
	/// </summary>
	public sealed class Editor : IDisposable
	{
		/// <summary>
		/// Created with the helper; Dispose closes and disposes it.
		/// </summary>
		public readonly MainForm Form = new MainForm();

		public Editor()
		{
			// Both set before Show, so the window's first load already sees them.
			Form.MultyMode = true;
			Form.DefaultSkinAppInfo = SkinAppInfo.Create(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SkinApplication.exe"));
			Form.Show();
			// Processes the messages Show posted before a test starts.
			Application.DoEvents();
		}

		/// <summary>
		/// These read private fields by name; a renamed field makes GetField return null and the
		/// getter throw.
		/// </summary>
		public FormHostManager Manager { get { return Get<FormHostManager>("_fhm"); } }
		public TreeView Tree { get { return Get<TreeView>("treeView"); } }
		public TabControl Tabs { get { return Get<TabControl>("tabControl"); } }
		public PropertyGrid Grid { get { return Get<PropertyGrid>("propertyGrid"); } }
		/// <summary>
		/// Tag of the selected tree node; throws when no node is selected.
		/// </summary>
		public ComponentHost Selected { get { return (ComponentHost)Tree.SelectedNode.Tag; } }
		/// <summary>
		/// The window title ends in "*" while there are unsaved changes.
		/// </summary>
		public bool Dirty { get { return Form.Text.EndsWith("*"); } }

		public T Get<T>(string field)
		{
			return (T)typeof(MainForm).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Form);
		}

		public object Call(string method, params object[] args)
		{
			// Takes the first non-public method of that name whose parameter count equals the
			// argument count; with no arguments any overload matches, since its count is compared
			// with itself.
			MethodInfo info = typeof(MainForm).GetMethods(BindingFlags.NonPublic | BindingFlags.Instance)
				.First(m => m.Name == method && m.GetParameters().Length == (args.Length == 0 ? m.GetParameters().Length : args.Length));
			// Invoke wraps any throw in TargetInvocationException, which the failure tests expect.
			return info.Invoke(Form, info.GetParameters().Length == 0 ? null : args);
		}

		/// <summary>
		/// Menu click on an item; handlers take (sender, EventArgs).
		/// </summary>
		public void Click(string handler, object sender = null)
		{
			// The sender may be null; addMenuItem_Click gets a menu item whose Tag is the type to
			// add.
			Call(handler, sender, EventArgs.Empty);
		}

		/// <summary>
		/// Answers the next modal dialog stored in the field with OK after the action runs on it.
		/// </summary>
		public T Answer<T>(string field, T dialog, Action<T> action) where T : Form
		{
			// Replaces the form's own dialog so the editor shows this one.
			typeof(MainForm).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(Form, dialog);
			// Once the dialog shows, the action fills it in; setting DialogResult closes the modal
			// dialog with OK.
			dialog.Shown += delegate { action(dialog); dialog.DialogResult = DialogResult.OK; };
			return dialog;
		}

		/// <summary>
		/// Answers the next modal window the action opens (a message box or a folder dialog).
		/// </summary>
		public void AnswerNext(DialogResult result)
		{
			// A Forms timer ticks on the UI thread, so it keeps polling every 50 ms while the
			// modal loop runs.
			Timer timer = new Timer { Interval = 50 };
			timer.Tick += delegate
			{
				// The most recently opened modal form other than the editor window.
				Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f != Form && f.Modal);
				if (dialog != null)
				{
					// Disposed once a dialog is found, so it answers only one; until then it keeps
					// polling.
					timer.Dispose();
					dialog.DialogResult = result;
				}
			};
			timer.Start();
		}

		public void NewSkin(bool osd)
		{
			// Ticks the OSD or GUI option in the choose dialog; Find does not search nested
			// controls, so the radio button must be a direct child.
			Answer("_chooseFormDialog", new ChooseFormDialog(), d => ((RadioButton)d.Controls.Find(osd ? "osdRadioButton" : "guiRadioButton", false)[0]).Checked = true);
			Click("newFileMenuItem_Click");
		}

		public ComponentHost Find(string name)
		{
			// Searches every form; First throws if no component has the name.
			return Manager.FormHosts.SelectMany(h => h.ComponentHosts).First(c => c.Name == name);
		}

		public Control Control(string name)
		{
			return (Control)Find(name).Component;
		}

		/// <summary>
		/// Selects the component through the tree, as a click on its node does.
		/// </summary>
		public ComponentHost Select(string name)
		{
			// Setting SelectedNode raises the tree's selection events as a click would.
			Tree.SelectedNode = Nodes(Tree.Nodes).First(n => ((ComponentHost)n.Tag).Name == name);
			return Selected;
		}

		/// <summary>
		/// Edits a property of the selected component in the grid.
		/// </summary>
		public void EditInGrid(string property, object value)
		{
			// Climbs to the grid's root item, then looks the property up by label among the root's
			// items.
			GridItem root = Grid.SelectedGridItem;
			while (root.Parent != null)
			{
				root = root.Parent;
			}
			GridItem item = root.GridItems[property];
			object old = item.Value;
			// Sets the value through the descriptor, then raises the grid's change event by
			// reflection with the old value, so the editor reacts as to a grid edit.
			item.PropertyDescriptor.SetValue(Grid.SelectedObject, value);
			typeof(PropertyGrid).GetMethod("OnPropertyValueChanged", BindingFlags.NonPublic | BindingFlags.Instance)
				.Invoke(Grid, new object[] { new PropertyValueChangedEventArgs(item, old) });
		}

		public static TreeNode[] Nodes(TreeNodeCollection nodes)
		{
			// All nodes at every depth, each parent before its children.
			return nodes.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(Nodes(n.Nodes))).ToArray();
		}

		public void Dispose()
		{
			// Cleared so closing does not stop to ask about saving.
			typeof(MainForm).GetField("_needSave", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(Form, false);
			Form.Close();
			Form.Dispose();
		}
	}

	public class EditorTests
	{
		/// <summary>
		/// A null name opens the display named by the DISPLAY environment variable.
		/// </summary>
		[DllImport("libX11")]
		private static extern IntPtr XOpenDisplay(IntPtr name);

		[DllImport("libX11")]
		private static extern int XQueryTree(IntPtr display, IntPtr window, out IntPtr root, out IntPtr parent, out IntPtr children, out int count);

		private static string TempFile(string extension)
		{
			// Unique name in the temp folder; with an empty extension it names a new folder.
			return Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + extension);
		}

		[Fact]
		public void Start_OpensDefaultApplication()
		{
			using (Editor editor = new Editor())
			{
				Assert.Contains("SkinApplication.exe", editor.Form.Text);
				Assert.True(editor.Get<ToolStripMenuItem>("newFileMenuItem").Enabled);
				Assert.False(editor.Get<ToolStripMenuItem>("saveFileMenuItem").Enabled);
				// No tabs until a skin is open.
				Assert.Equal(0, editor.Tabs.TabCount);

				// Refresh and the grid's menu with no skin open.
				editor.Click("refreshMenuItem_Click");
				// With no skin the reset item is disabled when the menu opens.
				editor.Call("propertyContextMenu_Opening", null, new System.ComponentModel.CancelEventArgs());
				Assert.False(editor.Get<ToolStripMenuItem>("resetPropertyToolStripMenuItem").Enabled);
			}
		}

		[Fact]
		public void NewGuiSkin_HostsFormsWithSelectionInStep()
		{
			using (Editor editor = new Editor())
			{
				editor.NewSkin(false);

				// One tab per form of the skin.
				Assert.Equal(new[] { "MainWindow", "SettingsWindow" }, editor.Tabs.TabPages.Cast<TabPage>().Select(t => t.Text));
				Assert.All(Editor.Nodes(editor.Tree.Nodes), n => Assert.IsType<ComponentHost>(n.Tag));
				// The first form's root starts selected.
				Assert.Equal("MainWindow", editor.Selected.Name);

				// Selecting a component on the second form switches the tab and keeps the combo
				// box, grid and type box in step.
				ComponentHost fullScreen = editor.Select("fullScreenCheck");
				Assert.Same(fullScreen, editor.Get<ComboBox>("comboBox").SelectedItem);
				Assert.Same(fullScreen.Component, editor.Grid.SelectedObject);
				Assert.Equal("SettingsWindow", editor.Tabs.SelectedTab.Text);
				Assert.Equal("System.Windows.Forms.CheckBox", editor.Get<TextBox>("typeTextBox").Text);

				// A click on a control of the page selects it.
				typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance)
					.Invoke(editor.Control("okButton"), new object[] { new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0) });
				// A mouse-down on a control inside the page selects it.
				Assert.Equal("okButton", editor.Selected.Name);
			}
		}

		[Fact]
		public void NewOsdSkin_UsesDefaultDefinitionAndTvBackground()
		{
			using (Editor editor = new Editor())
			{
				editor.NewSkin(true);

				// Sorted, since tab order is not checked.
				Assert.Equal(new[] { "ChannelInfoOsd", "VolumeOsd" }, editor.Tabs.TabPages.Cast<TabPage>().Select(t => t.Text).OrderBy(t => t));
				Assert.Same(SkinDefinition.Default, editor.Manager.Definition);
				// The save filter is built from the definition's name.
				Assert.Equal("OSD Skins (*.default.xsosd)|*.default.xsosd", editor.Get<SaveFileDialog>("saveasFileDialog").Filter);
				Assert.Contains("Default", editor.Form.Text);
				Control page = editor.Tabs.TabPages[0].Controls[0];
				Assert.True(page.Controls[0].CanSelect);
				// The page holds a selectable first control and, in the second, the OSD form.
				Assert.Contains(page.Controls[1].Controls.Cast<Control>(), c => c is OSDForm);
			}
		}

		[Fact]
		public void EditSaveOpen_RoundTripsTheSkinAndLeavesApplicationFormsClean()
		{
			string file = TempFile(".xskin");
			using (Editor editor = new Editor())
			{
				editor.NewSkin(false);
				editor.Select("settingsButton");
				editor.EditInGrid("Text", "Options");
				Assert.True(editor.Dirty);

				// Called with a path, so no save dialog opens.
				editor.Call("SaveSkin", file);
				Assert.False(editor.Dirty);
				Assert.Contains(file, editor.Form.Text);

				editor.NewSkin(false);
				// A new skin starts from the original text, not the edited one.
				Assert.Equal("Settings", editor.Control("settingsButton").Text);

				editor.Call("OpenSkin", file);
				Assert.Equal("Options", editor.Control("settingsButton").Text);
				Assert.False(editor.Dirty);
				SkinInfo info = editor.Get<SkinInfo>("_skinInfo");
				Assert.Equal("GUI", info.Mode);
				// The saved skin carries a 256-pixel-wide screenshot.
				Assert.Equal(256, info.ScreenShot.Width);

				// A failed save ends its long action, so the window can close.
				Assert.Throws<TargetInvocationException>(() => editor.Call("SaveSkin", Path.Combine(file, "x.xskin")));
				Assert.True(editor.Get<bool>("_canClose"));

				// A skin that fails to open takes the open one's tabs, so nothing is left to save or to edit.
				editor.Select("settingsButton");
				editor.EditInGrid("Text", "Changed");
				editor.Select("MainWindow");
				string broken = TempFile(".xskin");
				File.WriteAllText(broken, "not a skin");
				// Answers No to the modal window the failed open raises.
				editor.AnswerNext(DialogResult.No);
				editor.Call("OpenSkin", broken);
				Assert.Equal(0, editor.Tabs.TabCount);
				Assert.False(editor.Get<ToolStripMenuItem>("saveFileMenuItem").Enabled);
				Assert.False(editor.Dirty);
				// Nothing is left selected in the grid after the failed open.
				Assert.Null(editor.Grid.SelectedObject);
			}
		}

		[Fact]
		public void UndoRedo_FollowTheTreeAndTheSavePoint()
		{
			using (Editor editor = new Editor())
			{
				editor.NewSkin(false);
				Control title = editor.Control("titleLabel");
				editor.Select("titleLabel");
				editor.EditInGrid("Text", "One");

				// Undoing the only edit returns to the save point, so the skin is clean again.
				editor.Click("undoEditMenuItem_Click");
				Assert.Equal("Skin Application", title.Text);
				Assert.False(editor.Dirty);
				Assert.True(editor.Manager.RudoTree.CanRedo);

				editor.Click("redoEditMenuItem_Click");
				Assert.Equal("One", title.Text);
				Assert.True(editor.Dirty);

				// A new action after an undo starts a branch; redo follows the newest one.
				editor.Click("undoEditMenuItem_Click");
				// Undo then a new edit adds a second child to the top node.
				editor.EditInGrid("Text", "Two");
				RudoNode top = editor.Manager.RudoTree.TopNode;
				Assert.Equal(2, top.Children.Count);
				editor.Click("undoEditMenuItem_Click");
				// Redo follows the newest branch, "Two".
				editor.Click("redoEditMenuItem_Click");
				Assert.Equal("Two", title.Text);

				// GoTo jumps to the older branch and reapplies "One".
				editor.Manager.RudoTree.GoTo(top.Children[0]);
				Assert.Equal("One", title.Text);

				editor.Click("undoEditMenuItem_Click");
				editor.Click("undoEditMenuItem_Click");
				// After two undos the current node is the top one and the skin is clean.
				Assert.Same(top, editor.Manager.RudoTree.CurrentNode);
				Assert.False(editor.Dirty);
			}
		}

		[Fact]
		public void CutPaste_MovesAndUndoes()
		{
			using (Editor editor = new Editor())
			{
				editor.NewSkin(false);
				ComponentHost title = editor.Select("titleLabel");
				editor.Click("cutEditMenuItem_Click");
				// The cut is held by the second form host.
				Assert.Same(title, editor.Manager.FormHosts[1].CutComponent);

				editor.Select("channelPanel");
				editor.Click("pasteEditMenuItem_Click");
				// Pasting moves the label into channelPanel and clears the cut.
				Assert.Equal("channelPanel", ((Control)title.Component).Parent.Name);
				Assert.Null(editor.Manager.FormHosts[0].CutComponent);

				editor.Click("undoEditMenuItem_Click");
				// Undo moves it back to headerPanel.
				Assert.Equal("headerPanel", ((Control)title.Component).Parent.Name);

				// A component the skin added may go to another form.
				editor.Select("headerPanel");
				// The added Label becomes the selection.
				editor.Click("addMenuItem_Click", new ToolStripMenuItem { Tag = typeof(Label) });
				ComponentHost label = editor.Selected;
				editor.Click("cutTreeMenuItem_Click");
				editor.Select("videoGroup");
				editor.Click("pasteTreeMenuItem_Click");
				// The tree's cut and paste move it to the other form; undo returns it.
				Assert.Equal("SettingsWindow", editor.Manager.GetFormHost(label).FormName);
				Assert.Equal("videoGroup", ((Control)label.Component).Parent.Name);
				editor.Click("undoEditMenuItem_Click");
				Assert.Equal("MainWindow", editor.Manager.GetFormHost(label).FormName);
			}
		}

		[Fact]
		public void DeleteRestoreAndZOrder_AreUndoableAndSaved()
		{
			string file = TempFile(".xskin");
			using (Editor editor = new Editor())
			{
				editor.NewSkin(false);
				Control header = editor.Control("headerPanel");
				Control title = editor.Control("titleLabel");

				editor.Select("headerPanel");
				editor.Click("deleteEditMenuItem_Click");
				// Deleting detaches the control, but its host stays and can restore it.
				Assert.Null(header.Parent);
				Assert.True(editor.Select("headerPanel").CanRestore);
				editor.Click("restoreTreeMenuItem_Click");
				// Restored to its old place, child index 1.
				Assert.Equal(1, header.Parent.Controls.GetChildIndex(header));

				editor.Select("titleLabel");
				editor.Click("tobackTreeMenuItem_Click");
				// To back moves the title to index 1, to front to 0, and undo back to 1.
				Assert.Equal(1, header.Controls.GetChildIndex(title));
				editor.Click("tofrontTreeMenuItem_Click");
				Assert.Equal(0, header.Controls.GetChildIndex(title));
				editor.Click("undoEditMenuItem_Click");
				Assert.Equal(1, header.Controls.GetChildIndex(title));

				editor.Select("channelList");
				editor.Click("deleteEditMenuItem_Click");
				editor.Call("SaveSkin", file);
				// Deletion and z-order both survive a save and reopen.
				editor.Call("OpenSkin", file);
				Assert.Null(editor.Control("channelList").Parent);
				Assert.Equal(1, header.Controls.GetChildIndex(title));
			}
		}

		[Fact]
		public void AddRename_CreatesNamedComponentThatIsSaved()
		{
			string file = TempFile(".xskin");
			using (Editor editor = new Editor())
			{
				editor.NewSkin(false);
				editor.Select("headerPanel");
				// Menu items to add, each tagged with a type; the Button one is chosen.
				ToolStripMenuItem add = editor.Manager.CreateAddItems(editor.Selected).First(i => (Type)i.Tag == typeof(Button));
				editor.Click("addMenuItem_Click", add);
				ComponentHost button = editor.Selected;
				// The new button gets the name button1.
				Assert.Equal("button1", button.Name);
				Assert.Equal("headerPanel", ((Control)button.Component).Parent.Name);

				FormHost host = editor.Manager.GetFormHost(button);
				Assert.True(button.CanRename);
				Assert.True(host.ExistName("titleLabel"));
				// A name already in use is refused and the name is unchanged.
				host.Rename(button, "titleLabel");
				Assert.Equal("button1", button.Name);
				host.Rename(button, "muteButton");
				Assert.Equal("muteButton", button.Name);

				editor.Call("SaveSkin", file);
				editor.Call("OpenSkin", file);
				Button saved = (Button)editor.Control("muteButton");
				Assert.Equal("headerPanel", saved.Parent.Name);
				// The button reloads with its parent and a width of 50.
				Assert.Equal(50, saved.Width);

				editor.NewSkin(false);
				// A new skin does not carry the added component.
				Assert.DoesNotContain(editor.Manager.FormHosts[0].ComponentHosts, c => c.Name == "muteButton");
			}
		}

		[Fact]
		public void AddedComponentPastedOnAnotherForm_IsSelectedByAClick()
		{
			using (Editor editor = new Editor())
			{
				editor.NewSkin(false);
				editor.Select("headerPanel");
				editor.Click("addMenuItem_Click", editor.Manager.CreateAddItems(editor.Selected).First(i => (Type)i.Tag == typeof(Label)));
				ComponentHost label = editor.Selected;
				// Cut and paste through FormHost directly, not through menu handlers.
				editor.Manager.GetFormHost(label).Cut(label);
				ComponentHost group = editor.Select("videoGroup");
				editor.Manager.GetFormHost(group).PasteTo(group);
				// Another component is selected first, so the click's selection change can be
				// seen.
				editor.Select("okButton");

				typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance)
					.Invoke(label.Component, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0) });
				Assert.Same(label, editor.Selected);
			}
		}

		[Fact]
		public void CopyApplyAndResetProperties_AreUndoable()
		{
			using (Editor editor = new Editor())
			{
				editor.NewSkin(false);
				Control title = editor.Control("titleLabel");
				Control status = editor.Control("statusLabel");
				editor.Select("titleLabel");
				editor.Click("copyEditMenuItem_Click");
				// The property dialog is accepted unchanged, so the title's ForeColor White stays
				// copied.
				editor.Answer("_propertyDialog", new PropertyDialog(), d => { });
				editor.Click("editcopiedEditMenuItem_Click");
				Assert.Equal(System.Drawing.Color.White, editor.Manager.FormHosts[0].CopiedProperties["ForeColor"]);

				editor.Select("statusLabel");
				editor.Click("applyEditMenuItem_Click");
				Assert.Equal(System.Drawing.Color.White, status.ForeColor);
				// Apply copies ForeColor but leaves Text as it was.
				Assert.Equal("Skin Application", status.Text);
				editor.Click("undoEditMenuItem_Click");
				Assert.NotEqual(System.Drawing.Color.White, status.ForeColor);

				editor.Select("titleLabel");
				// Selects the ForeColor row among the selected row's siblings.
				editor.Grid.SelectedGridItem = editor.Grid.SelectedGridItem.Parent.GridItems["ForeColor"];
				editor.Click("resetPropertyToolStripMenuItem_Click");
				// Reset gives the default colour; undo brings White back.
				Assert.Equal(System.Drawing.SystemColors.ControlText, title.ForeColor);
				editor.Click("undoEditMenuItem_Click");
				Assert.Equal(System.Drawing.Color.White, title.ForeColor);

				// A category row has nothing to reset.
				editor.Grid.SelectedGridItem = editor.Grid.SelectedGridItem.Parent;
				// The parent row is a category, so reset is disabled.
				editor.Call("propertyContextMenu_Opening", null, new System.ComponentModel.CancelEventArgs());
				Assert.False(editor.Get<ToolStripMenuItem>("resetPropertyToolStripMenuItem").Enabled);
			}
		}

		[Fact]
		public void TestForm_ShowsNewInstanceWithTheSkin()
		{
			using (Editor editor = new Editor())
			{
				editor.NewSkin(false);
				editor.Select("titleLabel");
				editor.EditInGrid("Text", "Tested");

				editor.Click("testformViewMenuItem_Click");
				// The test view opens a new top-level MainWindow, not the hosted one.
				Form test = Application.OpenForms.Cast<Form>().Single(f => f.Name == "MainWindow" && f.TopLevel);
				Assert.NotSame(editor.Find("MainWindow").Component, test);
				Assert.Equal("Tested", test.Controls.Find("titleLabel", true)[0].Text);

				editor.Click("closeformsViewMenuItem_Click");
				// Closing the forms leaves the test window disposed or hidden.
				Assert.True(test.IsDisposed || !test.Visible);
			}
		}

		[Fact]
		public void ExportImport_WritesFilePerFormAndReadsBackAsOneAction()
		{
			DirectoryInfo folder = Directory.CreateDirectory(TempFile(""));
			using (Editor editor = new Editor())
			{
				editor.NewSkin(false);
				editor.Select("okButton");
				editor.EditInGrid("Text", "Apply");
				// One XML file per form.
				editor.Manager.ExportToFolder(folder);
				Assert.Equal(new[] { "MainWindow.xml", "SettingsWindow.xml" }, folder.GetFiles().Select(f => f.Name).OrderBy(n => n));

				// Undo first, so the import has an edit to bring back; one undo then removes the
				// whole import.
				editor.Click("undoEditMenuItem_Click");
				editor.Manager.ImportFromFolder(folder);
				Assert.Equal("Apply", editor.Control("okButton").Text);
				Assert.True(editor.Dirty);
				editor.Click("undoEditMenuItem_Click");
				Assert.Equal("OK", editor.Control("okButton").Text);

				// An import that fails on a broken file ends its long action.
				File.WriteAllText(Path.Combine(folder.FullName, "MainWindow.xml"), "broken");
				// The folder is preset and AnswerNext accepts the folder dialog with OK.
				editor.Get<FolderBrowserDialog>("folderBrowserDialog").SelectedPath = folder.FullName;
				editor.AnswerNext(DialogResult.OK);
				// The broken file makes the import throw.
				Assert.Throws<TargetInvocationException>(() => editor.Click("importToolsMenuItem_Click"));
				Assert.True(editor.Get<bool>("_canClose"));
			}
		}

		[Fact]
		public void InfoAndFindDialogs_ChangeDefinitionAndSelection()
		{
			using (Editor editor = new Editor())
			{
				editor.NewSkin(true);
				// The info dialog's first combo box chooses the HD definition.
				editor.Answer("_infoDialog", new InfoDialog(), d => ((ComboBox)d.Controls.OfType<ComboBox>().First()).SelectedItem = SkinDefinition.GetByName("HD"));
				SkinInfo before = editor.Get<SkinInfo>("_skinInfo");
				editor.Click("infoFileMenuItem_Click");
				Assert.Equal("HD", editor.Manager.Definition.Name);
				// The SkinInfo held before the dialog reports no definition afterwards.
				Assert.Null(before.Definition);
				Assert.EndsWith("*.hd.xsosd", editor.Get<SaveFileDialog>("saveasFileDialog").Filter);

				editor.Answer("_findComponetDialog", new FindComponentDialog(editor.Manager), d =>
				{
					// Part of a name is enough: "volumeB" finds volumeBar and switches to its tab.
					d.Controls.OfType<TextBox>().First().Text = "volumeB";
				});
				editor.Click("findViewMenuItem_Click");
				Assert.Equal("volumeBar", editor.Selected.Name);
				Assert.Equal("VolumeOsd", editor.Tabs.SelectedTab.Text);
			}
		}

		[Fact]
		public void Rules_CanAndNullTolerance()
		{
			using (Editor editor = new Editor())
			{
				editor.NewSkin(false);
				FormHostManager manager = editor.Manager;
				FormHost main = manager.FormHosts[0];
				ComponentHost root = editor.Find("MainWindow");
				ComponentHost title = editor.Find("titleLabel");
				ComponentHost header = editor.Find("headerPanel");

				// Null arguments return null or false, or do nothing.
				Assert.Null(manager.GetFormHost(null));
				Assert.False(main.ExistName(null));
				Assert.False(main.ContainsComponentHost(null));
				Assert.False(header.CanPaste(null));
				main.Delete(null);
				// Paste with nothing cut and redo with nothing to redo leave nothing to undo.
				main.PasteTo(header);
				manager.RudoTree.Redo();
				Assert.False(manager.RudoTree.CanUndo);

				// The form's root can be neither cut, deleted, renamed nor restored.
				Assert.False(root.CanCut || root.CanDelete || root.CanRename || root.CanRestore);
				Assert.False(title.CanRename);
				editor.Select("titleLabel");
				// Editing the label of a node that cannot be renamed is refused.
				editor.Tree.SelectedNode.BeginEdit();
				Assert.False(editor.Tree.SelectedNode.IsEditing);
				// A component cannot be pasted into its own child or into itself, nor into a group
				// on another form.
				Assert.False(title.CanPaste(header));
				Assert.False(header.CanPaste(header));
				Assert.True(root.CanPaste(title));
				Assert.False(editor.Find("videoGroup").CanPaste(title));
				// A label offers nothing to add; a panel does.
				Assert.Empty(manager.CreateAddItems(title));
				Assert.NotEmpty(manager.CreateAddItems(header));
			}
		}

		[Fact]
		public void SecondHosting_PageHasAWindowPerCurrentComponentOnly()
		{
			using (Editor editor = new Editor())
			{
				editor.NewSkin(false);
				// A second new skin hosts the forms again.
				editor.NewSkin(false);
				editor.Select("statusLabel");
				editor.Click("deleteEditMenuItem_Click");
				// Lets the deletion's window changes take effect.
				Application.DoEvents();

				Control panel = editor.Control("channelPanel");
				IntPtr root, parent, children;
				int count;
				// Native child windows equal the panel's controls, so no window is left from the
				// first hosting or the deleted label.
				XQueryTree(XOpenDisplay(IntPtr.Zero), panel.Handle, out root, out parent, out children, out count);
				Assert.Equal(panel.Controls.Count, count);
			}
		}

		[Fact]
		public void DeletedNode_IsDrawnInItsGrey()
		{
			using (Editor editor = new Editor())
			{
				editor.NewSkin(false);
				editor.Select("statusLabel");
				editor.Click("deleteEditMenuItem_Click");
				// Another node is selected so the deleted one is drawn unselected.
				editor.Select("channelList");

				TreeNode node = Editor.Nodes(editor.Tree.Nodes).First(n => n.Text == "statusLabel");
				using (Bitmap bitmap = new Bitmap(100, 20))
				{
					typeof(TreeView).GetMethod("OnDrawNode", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(editor.Tree,
						new object[] { new DrawTreeNodeEventArgs(Graphics.FromImage(bitmap), node, new Rectangle(0, 0, 100, 20), TreeNodeStates.Default) });
					// The darkest channel falls between 100 and 160: grey, neither black nor
					// white.
					Assert.InRange(Darkest(bitmap, new Rectangle(0, 0, 100, 20)), 100, 160);
				}
			}
		}

		[Fact]
		public void ScreenshotFromTheDialog_DrawsEnabledControls()
		{
			using (Editor editor = new Editor())
			{
				editor.NewSkin(false);
				Control form = editor.Control("SettingsWindow");
				Control ok = editor.Control("okButton");
				Image shot = null;
				ScreenshotDialog dialog = new ScreenshotDialog();
				dialog.Manager = editor.Manager;
				// When the screenshot dialog shows, it takes the second form's picture at the
				// form's size.
				editor.Answer("_screenshotDialog", dialog, d => shot = editor.Manager.FormHosts[1].GetScreenShot(form.Size));
				editor.Click("savescreenshotFileMenuItem_Click");

				// The button's middle, where its text is, in the picture (the client area starts inside the border and title bar).
				int border = (form.Width - form.ClientSize.Width) / 2;
				Rectangle text = new Rectangle(ok.Left + border + 4, ok.Top + form.Height - form.ClientSize.Height - border + 4, ok.Width - 8, ok.Height - 8);
				// A channel at 64 or below means dark text was drawn.
				Assert.InRange(Darkest((Bitmap)shot, text), 0, 64);
			}
		}

		/// <summary>
		/// The lowest colour channel of any pixel in the rectangle.
		/// </summary>
		private static int Darkest(Bitmap bitmap, Rectangle rectangle)
		{
			// Starts at 255, which is also the result for an empty rectangle; alpha is ignored.
			int darkest = 255;
			for (int x = rectangle.Left; x < rectangle.Right; x++)
			{
				for (int y = rectangle.Top; y < rectangle.Bottom; y++)
				{
					Color color = bitmap.GetPixel(x, y);
					darkest = Math.Min(darkest, Math.Min(color.R, Math.Min(color.G, color.B)));
				}
			}
			return darkest;
		}
	}
}
