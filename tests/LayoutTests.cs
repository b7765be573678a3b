/*
 * Checks RootLayout.xaml against the theme files on disk: a Grid named mainGrid must exist, and
 * every child of ThemeMenu must be a MenuItem whose name matches a .xaml file under Themes.
 */
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Xml.Linq;
using Xunit;

namespace App.Tests
{
  public class LayoutTests
  {
    static readonly XNamespace X = "http://schemas.microsoft.com/winfx/2006/xaml";

    static string Src([CallerFilePath] string file = "")
    {
      // CallerFilePath supplies this source file's path, so src resolves independently of the
      // working directory.
      return Path.Combine(Path.GetDirectoryName(file), "..", "src");
    }

    [Fact]
    public void EachThemeMenuItemHasTheThemeFileOfItsName()
    {
      XElement[] named = XDocument.Load(Path.Combine(Src(), "RootLayout.xaml")).Descendants().Where(e => e.Attribute(X + "Name") != null).ToArray();
      Assert.Contains(named, e => e.Attribute(X + "Name").Value == "mainGrid" && e.Name.LocalName == "Grid");
      XElement[] items = named.Single(e => e.Attribute(X + "Name").Value == "ThemeMenu").Elements().ToArray();
      Assert.NotEmpty(items);
      foreach (XElement item in items)
      {
        Assert.Equal("MenuItem", item.Name.LocalName);
        // The item name is the failure message, identifying the missing theme.
        Assert.True(File.Exists(Path.Combine(Src(), "Themes", item.Attribute(X + "Name").Value + ".xaml")), item.Attribute(X + "Name").Value);
      }
    }
  }
}
