using System.Reflection;
using System.Windows.Forms;
using JALDALIN.Cassandra.CaneML.Arungro;
using Xunit;

namespace Program.Tests
{
    public class AboutDialogTests
    {
        [Fact]
        public void LoadShowsTheAssemblyCopyright()
        {
            using (var about = new frmAbout())
            {
                // Show raises the form's Load event before the label is read.
                about.Show();
                var copyright = (Label)typeof(frmAbout).GetField("lblCopyright", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(about);

                Assert.Equal("Copyright © JALDALIN 2012", copyright.Text);
                about.Close();
            }
        }
    }
}
