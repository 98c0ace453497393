using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CPC.Loc;
using CPC.PlatformDepended;
using PriroRel.MyViews;
using UIC;
using UIC.AppWindows;
using UIC.PlatformDepended;
using Xamarin.Forms;

namespace PriroRel.PopupDialogs
{
    /// <summary>
    /// Chooses a folder or a file on the platform's file system (IFileSystem). It shows one
    /// folder: its path, ".." for the folder above (above a root folder: the list of root
    /// folders), its sub-folders, and in file mode its files that match the masks. A tap on a
    /// folder opens it; in folder mode "Select" chooses the folder shown, in file mode a tap on a
    /// file chooses it. Choosing closes the dialog and reports the full name; a folder that can't
    /// be read shows empty.
    /// </summary>
    public class PopupFolderSelectionDlg : PopupBaseDialog
    {
        bool _bSelectFolder;
        string[] _Masks = { "*" };
        bool _bNotReturnFocusAfterSelect;
        SelectFileEventHandler _OnSelect;

        /// <summary>
        /// The folder shown; null while the root folders are.
        /// </summary>
        string _Folder;

        readonly StackLayout _Rows = new StackLayout { Spacing = 0 };
        readonly ScrollView _Scroll = new ScrollView();
        readonly CaptionLabel _Caption = new CaptionLabel();
        readonly TextButtonView _SelectButton = new TextButtonView();

        public PopupFolderSelectionDlg(AppWindow wnd)
            : base(wnd)
        {
        }

        /// <summary>
        /// Opens on folder, or on the root folders when it is empty or does not exist.
        /// bSelectFolder chooses a folder, else a file.
        /// </summary>
        public void Show(string folder, SelectFileEventHandler onSelect, bool bSelectFolder)
        {
            _OnSelect = onSelect;
            _bSelectFolder = bSelectFolder;
            _Folder = !string.IsNullOrEmpty(folder) && Directory.Exists(folder) ? FullFolderName(folder) : null;

            _Caption.Margin = new Thickness(Dimentions.LeftRightBorder, Dimentions.VerticalDivForElements);
            _Caption.LineBreakMode = LineBreakMode.HeadTruncation;
            _Scroll.Content = _Rows;
            _SelectButton.Text = g.GetString("Button_Select");
            _SelectButton.HeightRequest = Dimentions.ToolBarButtonSize;
            _SelectButton._FormsMyControlHelper.Click += () =>
            {
                if (_Folder != null)
                    Choose(_Folder);
            };

            var stack = new StackLayout { Spacing = 0, WidthRequest = ListWidth };
            stack.Children.Add(_Caption);
            stack.Children.Add(_Scroll);
            stack.Children.Add(_SelectButton);

            Fill();
            if (ShowPopup(stack, null))
                FocusFirstRow();
        }

        /// <summary>
        /// The file mode of the dialog, on the files matching extMask or one of extMaskList
        /// (masks such as "*.m3u", ".m3u" or "m3u", separated by ';', ',', '|' or spaces; none
        /// shows every file).
        /// </summary>
        public static void SelectFileOverSelfDialog(AppWindow wnd, string folder, string extMask, SelectFileEventHandler SelectFileEvent, string extMaskList, bool notReturnFocusAfterSelect)
        {
            var d = new PopupFolderSelectionDlg(wnd);
            d._Masks = ParseMasks(extMask + ";" + extMaskList);
            d._bNotReturnFocusAfterSelect = notReturnFocusAfterSelect;
            d.Show(folder, SelectFileEvent, false);
        }

        /// <summary>
        /// The full name without a separator at the end, but for a root folder ("/", "C:\").
        /// </summary>
        static string FullFolderName(string folder)
        {
            string full = Path.GetFullPath(folder);
            string root = Path.GetPathRoot(full);
            string trimmed = full.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            return trimmed.Length > root.Length ? trimmed : root;
        }

        static string[] ParseMasks(string masks)
        {
            var res = new List<string>();
            foreach (string m in masks.Split(new[] { ';', ',', '|', ' ' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string mask = m.Contains("*") ? m : "*." + m.TrimStart('.');
                if (!res.Contains(mask))
                    res.Add(mask);
            }
            if (res.Count == 0)
                res.Add("*");
            return res.ToArray();
        }

        void Open(string folder)
        {
            if (bDisappearing)
                return;
            _Folder = folder;
            Fill();
            UpdateSize();
            FocusFirstRow();
        }

        void Fill()
        {
            _Rows.Children.Clear();
            _Caption.Text = _Folder ?? g.GetString("Dialog_Folders");
            _SelectButton.IsVisible = _bSelectFolder && _Folder != null;

            if (_Folder == null)
            {
                foreach (string root in FileSystem._m.GetRootFolders())
                    AddRow(root, () => Open(root));
            }
            else
            {
                string parent = Path.GetDirectoryName(_Folder);
                AddRow("..", () => Open(parent));
                foreach (string dir in Read(() => Directory.GetDirectories(_Folder)))
                    AddRow(Path.GetFileName(dir), () => Open(dir));
                if (!_bSelectFolder)
                {
                    IEnumerable<string> files = _Masks.SelectMany(m => Read(() => Directory.GetFiles(_Folder, m))).Distinct();
                    foreach (string file in files.OrderBy(f => f, StringComparer.OrdinalIgnoreCase))
                        AddRow(Path.GetFileName(file), () => Choose(file));
                }
            }
            _Scroll.HeightRequest = Math.Min(_Rows.Children.Count * Dimentions.ToolBarButtonSize, MaxListHeight);
        }

        /// <summary>
        /// The names sorted; none when the folder can't be read.
        /// </summary>
        static IEnumerable<string> Read(Func<string[]> list)
        {
            try
            {
                return list().OrderBy(f => f, StringComparer.OrdinalIgnoreCase).ToList();
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
            {
                return new string[0];
            }
        }

        void AddRow(string text, Action onClick)
        {
            _Rows.Children.Add(CreateRow(text, null, false, false, onClick));
        }

        void FocusFirstRow()
        {
            if (_Rows.Children.Count > 0)
                RequestFocus(_Rows.Children[0]);
        }

        void Choose(string path)
        {
            if (bDisappearing)
                return;
            if (_bNotReturnFocusAfterSelect)
                CloseWithoutReturningFocus();
            else
                Close();
            string name = Path.GetFileName(path.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar));
            _OnSelect?.Invoke(path, null, string.IsNullOrEmpty(name) ? path : name);
        }
    }
}
