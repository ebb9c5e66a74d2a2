/*
 * Holds shared constants and one process-wide ColorDialog. The static constructor creates that
 * dialog with custom colors enabled and Help hidden, so its chosen and custom colors carry over
 * between uses.
 */
using System.Windows.Forms;

namespace Welbetor.IA.iPCS.Platform.View.Graphic.Common
{
	public class ComponentConstants
	{
		public static readonly string TexturePrefix = "Texture_";
		public static readonly string TentativeCanvasTagValue = "FA4B505E-B0BF-4212-8764-AF40987AD954;";
		public static ColorDialog ColorPickerDialog;

		static ComponentConstants()
        {
			ColorPickerDialog = new ColorDialog();
			ColorPickerDialog.AllowFullOpen = true;
			ColorPickerDialog.ShowHelp = false;
		}
	}
}
