/*
 * Tests opening a skinnable application, saving and loading skins with their header, applying
 * skins to Windows Forms, and looking up skin definitions and versions. SkinAppInfo.Create opens
 * SkinApplication.exe beside the test binaries. The round-trip test saves a SkinObjectCollection
 * holding added, deleted, moved and null-valued components, loads it back, and applies it to a new
 * MainWindow made from that same assembly. The SkinVersion attributes on this assembly are the
 * data of the version test.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DaldeRix.Skins;
using Xunit;

[assembly: SkinVersion("GUI", 2, 3)]
[assembly: SkinVersion("OSD", 4, 5)]

namespace DaldeRix.Skins.Tests
{
	public class SkinTests
	{
		private static readonly string AppFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SkinApplication.exe");

		[Fact]
		public void OpenApplication_ListsFormsMainFirstAndOsdApart()
		{
			SkinAppInfo app = SkinAppInfo.Create(AppFile);

			// MainForm is expected first in AllForms. The OSDForm forms come back in no set order,
			// so their names are sorted before comparing, and the four forms together make up
			// AllForms.
			Assert.Equal("MainWindow", app.MainForm.Name);
			Assert.Same(app.MainForm, app.AllForms[0]);
			Assert.Equal(new[] { "MainWindow", "SettingsWindow" }, app.GetForms(false).Select(f => f.Name));
			Assert.Equal(new[] { "ChannelInfoOsd", "VolumeOsd" }, app.GetForms(true).Select(f => f.Name).OrderBy(n => n));
			Assert.All(app.GetForms(true), f => Assert.IsAssignableFrom<OSDForm>(f));
			Assert.Equal(4, app.AllForms.Length);
		}

		/// <summary>
		/// hasCause says whether the SkinApplicationException must carry an inner exception: a
		/// missing file and a text file do, while xunit.assert.dll is expected to give none.
		/// </summary>
		[Theory]
		[InlineData("missing.exe", true)]
		[InlineData("text.exe", true)]
		[InlineData("xunit.assert.dll", false)]
		public void OpenApplication_NoApplication_ThrowsSkinApplicationException(string name, bool hasCause)
		{
			string file = Path.Combine(Path.GetDirectoryName(AppFile), name);
			if (name == "text.exe")
			{
				// text.exe is written on each run, so the file exists but is not an assembly.
				File.WriteAllText(file, "not an assembly");
			}

			SkinApplicationException error = Assert.Throws<SkinApplicationException>(() => SkinAppInfo.Create(file));
			Assert.Equal(hasCause, error.InnerException != null);
		}

		[Fact]
		public void SaveLoadApply_GivesTheSkinnedForm()
		{
			Bitmap background = new Bitmap(4, 4);
			background.SetPixel(1, 2, Color.Red);
			Bitmap screenShot = new Bitmap(8, 6);
			screenShot.SetPixel(7, 5, Color.Blue);
			Font font = new Font(FontFamily.GenericSansSerif, 12f, FontStyle.Bold);
			SkinObject skin = new SkinObject { FormName = "MainWindow" };
			skin.Components.Add(Component("MainWindow", null, "Text", "Skinned"));
			skin.Components[0].Properties["BackColor"] = Color.DarkRed;
			skin.Components.Add(Component("headerPanel", "MainWindow", "BackgroundImage", background));
			// A null BackgroundImage must survive the save and load as null; this is checked on
			// back.Components[2].
			skin.Components.Add(Component("channelPanel", "MainWindow", "BackgroundImage", null));
			skin.Components.Add(Component("titleLabel", "headerPanel", "Font", font));
			SkinComponent added = Component("clockLabel", "headerPanel", "Text", "12:00");
			// An added component carries an assembly-qualified type name, and after ApplyTo the
			// new clockLabel is expected to be a Label.
			added.Added = true;
			added.TypeName = typeof(Label).AssemblyQualifiedName;
			skin.Components.Add(added);
			SkinComponent deleted = Component("statusLabel", "channelPanel", "Visible", true);
			// A deleted component is expected to be gone from the form altogether, so a search of
			// all descendants finds no statusLabel.
			deleted.Deleted = true;
			skin.Components.Add(deleted);
			SkinComponent moved = Component("settingsButton", "channelPanel", "Location", new Point(5, 6));
			// ChildIndex 0 under channelPanel is expected to leave settingsButton first among
			// channelPanel's controls, at the new Location, and absent from headerPanel.
			moved.ChildIndex = 0;
			skin.Components.Add(moved);
			SkinObjectCollection skins = new SkinObjectCollection { skin };
			SkinInfo info = new SkinInfo { Mode = "GUI", Definition = "Undefined", ApplicationVersion = "App, 1.0", InterfaceVersion = "Editor, 2.0", MajorVersion = 1, MinorVersion = 2, ScreenShot = screenShot };
			string file = Path.GetTempFileName();

			skins.Save(file, info);
			SkinInfo read = null;
			// read receives the header. Passing false loads the skins too; passing true (below) is
			// expected to give only the header and an empty collection.
			SkinObjectCollection loaded = SkinObjectCollection.LoadFrom(file, ref read, false);

			Assert.Equal(new object[] { "GUI", "Undefined", "App, 1.0", "Editor, 2.0", 1, 2 }, new object[] { read.Mode, read.Definition, read.ApplicationVersion, read.InterfaceVersion, read.MajorVersion, read.MinorVersion });
			Assert.Equal(Color.Blue.ToArgb(), ((Bitmap)read.ScreenShot).GetPixel(7, 5).ToArgb());
			// Skins are found by form name, and no skin was saved for SettingsWindow.
			SkinObject back = loaded.Find("MainWindow");
			Assert.Null(loaded.Find("SettingsWindow"));
			// Components are expected back in saved order, so index i pairs each one with its
			// original.
			for (int i = 0; i < skin.Components.Count; i++)
			{
				SkinComponent expected = skin.Components[i], actual = back.Components[i];
				Assert.Equal(new object[] { expected.Name, expected.ParentName, expected.TypeName, expected.ChildIndex, expected.Added, expected.Deleted }, new object[] { actual.Name, actual.ParentName, actual.TypeName, actual.ChildIndex, actual.Added, actual.Deleted });
				Assert.Equal(expected.Properties.Keys, actual.Properties.Keys);
			}
			Assert.Equal(Color.DarkRed, back.Components[0].Properties["BackColor"]);
			Assert.Null(back.Components[2].Properties["BackgroundImage"]);
			Assert.Equal(font, back.Components[3].Properties["Font"]);
			Assert.Equal(new Point(5, 6), back.Components[6].Properties["Location"]);

			// The skin is applied to a freshly made MainWindow from the sample assembly, so each
			// kind of component is checked against a form in its built state.
			Form form = (Form)Activator.CreateInstance(SkinAppInfo.Create(AppFile).Assembly.GetType("SkinApplication.MainWindow"));
			loaded.ApplyTo(form);

			Assert.Equal("Skinned", form.Text);
			Assert.Equal(Color.DarkRed, form.BackColor);
			Control header = form.Controls["headerPanel"];
			Assert.Equal(Color.Red.ToArgb(), ((Bitmap)header.BackgroundImage).GetPixel(1, 2).ToArgb());
			Assert.Equal(font, header.Controls["titleLabel"].Font);
			Assert.Equal("12:00", header.Controls["clockLabel"].Text);
			Assert.IsType<Label>(header.Controls["clockLabel"]);
			Assert.Empty(form.Controls.Find("statusLabel", true));
			Control channel = form.Controls["channelPanel"];
			Assert.Null(header.Controls["settingsButton"]);
			Assert.Equal(0, channel.Controls.GetChildIndex(channel.Controls["settingsButton"]));
			Assert.Equal(new Point(5, 6), channel.Controls["settingsButton"].Location);

			SkinInfo headerOnly = null;
			Assert.Empty(SkinObjectCollection.LoadFrom(file, ref headerOnly, true));
			Assert.Equal("GUI", headerOnly.Mode);
			File.Delete(file);
		}

		[Fact]
		public void ApplyTo_SkipsFormsAndComponentsTheSkinDoesNotMatch()
		{
			Form form = new Form { Name = "form", Text = "plain" };
			form.Controls.Add(new Label { Name = "label", Text = "plain" });
			// The skin's FormName differs from the form's Name 'form' only in case and equals the
			// form's type name. The test expects this skin to apply, while a skin for OtherForm
			// changes nothing.
			SkinObject skin = new SkinObject { FormName = "Form" };
			skin.Components.Add(Component("gone", "form", "Text", "skinned"));
			skin.Components.Add(Component("label", "form", "Text", "skinned"));

			new SkinObjectCollection { new SkinObject { FormName = "OtherForm" } }.ApplyTo(form);
			Assert.Equal("plain", form.Controls["label"].Text);

			new SkinObjectCollection { skin }.ApplyTo(form);
			Assert.Equal("skinned", form.Controls["label"].Text);
			// The 'gone' component has no matching control and is expected to be skipped without
			// one being added.
			Assert.Single(form.Controls);
		}

		[Theory]
		[InlineData("hd", "HD")]
		[InlineData("DEFAULT", "Default")]
		[InlineData("Wide", "Undefined")]
		[InlineData(null, "Undefined")]
		public void GetByName_FindsDefinitionIgnoringCaseElseUndefined(string name, string expected)
		{
			// Names match regardless of case, and an unknown name or null gives the Undefined
			// entry; the result must be the same instance as the one in All.
			Assert.Same(SkinDefinition.All.Single(d => d.Name == expected), SkinDefinition.GetByName(name));
		}

		[Theory]
		[InlineData("gui", 2, 3)]
		[InlineData("OSD", 4, 5)]
		[InlineData("Other", 0, 0)]
		public void GetVersion_ReadsTheVersionDeclaredForTheMode(string mode, int major, int minor)
		{
			// Reads this assembly's SkinVersion attributes: 'gui' finds GUI's 2.3 regardless of
			// case, and a mode with nothing declared gives 0.0.
			SkinVersion version = SkinVersionAttribute.GetVersion(typeof(SkinTests).Assembly, mode);

			Assert.Equal(new[] { major, minor }, new[] { version.MajorVersion, version.MinorVersion });
		}

		private static SkinComponent Component(string name, string parentName, string property, object value)
		{
			SkinComponent component = new SkinComponent { Name = name, ParentName = parentName };
			component.Properties[property] = value;
			return component;
		}
	}
}
