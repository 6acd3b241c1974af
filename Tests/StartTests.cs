using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace E1UC.Tests
{
    public class StartTests
    {
        [Fact]
        public void Probe()
        {
            App.Run(() =>
            {
                var form = App.Start();
                foreach (var m in App.Messages) Console.WriteLine("MSG " + m);
                App.Stop(form);
            });
        }
    }
}
