namespace Infragistics.Win.Ink.Tests
{
	using System.Windows.Forms;
	using Xunit;

	public class SmokeTests
	{
		[Fact]
		public void KeyboardTyping()
		{
			using ( Host host = new Host() )
			{
				host.Click( host.Action( CommandButtonAction.KeyboardMode ) );
				Assert.Equal( InputMode.Keyboard, host.Panel.InputMode );
				host.Type( Keys.H, Keys.I );
				Assert.Equal( "hi", host.Panel.Text );
			}
		}
	}
}
