using System;
using System.Windows.Forms;
using Infragistics.Win.Ink;

namespace InkExample
{
	/// <summary>
	/// Shows an UltraPenInputPanel on a form. A mask given as the first argument (e.g. ###-LL) opens
	/// the panel in Boxed mode. When the form closes the panel's text is written to stdout.
	/// </summary>
	internal static class Program
	{
		[STAThread]
		private static void Main( string[] args )
		{
			Application.EnableVisualStyles();

			UltraPenInputPanel panel = new UltraPenInputPanel();
			if ( args.Length > 0 )
				panel.Mask = args[0];

			Form form = new Form();
			form.Text = "Pen Input Panel";
			form.FormBorderStyle = FormBorderStyle.FixedSingle;
			form.MaximizeBox = false;
			form.ClientSize = panel.Size;
			form.Controls.Add( panel );
			form.FormClosed += delegate { Console.WriteLine( panel.Text ); };

			Application.Run( form );
		}
	}
}
