using System.Windows.Forms;
using Xunit;

namespace Brimeto.SCS900.UI.VGA.Tests
{
    public class StartTests
    {
        [Fact]
        public void Start_PicksTheStandardLayoutOnAnOtherScreenAndShowsTheMainForm()
        {
            VGAMainForm form = Ui.MainForm;

            Assert.Same(BaseUIControlFactory.Instance, Ui.Factory);
            // The test screen (640x480) is none of the device screens: the standard layout and the emulator UI.
            Assert.Equal(640, BaseUIControlFactory.ScreenWidth);
            Assert.Equal(480, BaseUIControlFactory.ScreenHeight);
            Assert.True(BaseUIControlFactory.IsEmulatorUI);
            Assert.True(Ui.Run(() => form.Visible));
            Ui.AssertNoErrors();
        }
    }
}
