using System.Drawing;
using System.Windows.Forms;

namespace DaldeRix.Skins
{
	public enum TreeViewMultiSelect
	{
		None
	}

	public enum TreeStyleMode
	{
		LinesAndPlusMinusPictures
	}

	/// <summary>
	/// Tree view that draws its own node text (set DrawMode to OwnerDrawText): the selected node
	/// is filled, over the full row if FullRowBackground is set, or framed with
	/// UnselnodeBorderColor while the tree has no focus; PlusImage and MinusImage replace the
	/// expand glyphs.
	/// </summary>
	public class SkinTreeView : TreeView
	{
		private bool _fullRowBackground;
		private Image _minusImage;
		private Image _plusImage;
		private TreeViewMultiSelect _multiSelect = TreeViewMultiSelect.None;
		private TreeStyleMode _styleMode = TreeStyleMode.LinesAndPlusMinusPictures;
		private Color _unselnodeBorderColor = Color.Black;

		public bool FullRowBackground
		{
			get { return _fullRowBackground; }
			set { _fullRowBackground = value; Invalidate(); }
		}

		public Image MinusImage
		{
			get { return _minusImage; }
			set { _minusImage = value; Invalidate(); }
		}

		public Image PlusImage
		{
			get { return _plusImage; }
			set { _plusImage = value; Invalidate(); }
		}

		public TreeViewMultiSelect MultiSelect
		{
			get { return _multiSelect; }
			set { _multiSelect = value; }
		}

		public TreeStyleMode StyleMode
		{
			get { return _styleMode; }
			set { _styleMode = value; Invalidate(); }
		}

		public Color UnselnodeBorderColor
		{
			get { return _unselnodeBorderColor; }
			set { _unselnodeBorderColor = value; Invalidate(); }
		}

		protected override void OnDrawNode(DrawTreeNodeEventArgs e)
		{
			if (e.Bounds.IsEmpty)
			{
				return;
			}
			Rectangle bounds = e.Bounds;
			if (_fullRowBackground)
			{
				bounds.Width = ClientSize.Width - bounds.X;
			}
			bool selected = e.Node == SelectedNode;
			Color textColor = selected || e.Node.ForeColor.IsEmpty ? ForeColor : e.Node.ForeColor;
			using (Brush background = new SolidBrush(BackColor))
			{
				e.Graphics.FillRectangle(background, bounds);
			}
			if (selected && Focused)
			{
				e.Graphics.FillRectangle(SystemBrushes.Highlight, bounds);
				textColor = SystemColors.HighlightText;
			}
			else if (selected)
			{
				using (Pen border = new Pen(_unselnodeBorderColor))
				{
					e.Graphics.DrawRectangle(border, bounds.X, bounds.Y, bounds.Width - 1, bounds.Height - 1);
				}
			}
			TextRenderer.DrawText(e.Graphics, e.Node.Text, e.Node.NodeFont ?? Font, e.Bounds, textColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.NoPrefix);

			Image glyph = e.Node.IsExpanded ? _minusImage : _plusImage;
			if (_styleMode == TreeStyleMode.LinesAndPlusMinusPictures && ShowPlusMinus && glyph != null && e.Node.Nodes.Count > 0)
			{
				// The glyph sits centred in the indent left of the node (and of its image, if any).
				int left = e.Bounds.X - Indent - (ImageList != null ? ImageList.ImageSize.Width : 0);
				Rectangle glyphBounds = new Rectangle(left + (Indent - glyph.Width) / 2, e.Bounds.Y + (e.Bounds.Height - glyph.Height) / 2, glyph.Width, glyph.Height);
				using (Brush background = new SolidBrush(BackColor))
				{
					e.Graphics.FillRectangle(background, glyphBounds);
				}
				e.Graphics.DrawImage(glyph, glyphBounds);
			}
		}
	}
}
