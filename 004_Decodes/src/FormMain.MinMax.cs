/*
 * Switches the main menu between five top-level groups and a single "&Menu" drop-down, depending
 * on whether the client width is below 250 pixels. isHorizontalMenu records the current mode so
 * the strip is rebuilt only when the mode changes. For example, width 240 in horizontal mode
 * rebuilds vertically, while width 240 in vertical mode does nothing.
 */
using System.Windows.Forms;

namespace Decodes
{
  public partial class FormMain
  {
    private void DrawMenu()
    {
      if (ClientSize.Width < 250)
      {
        //Remove the file menu items from the tool strip, put in a parent "Menu" tool strip
        if (isHorizontalMenu)
        {
          DrawVerticalMenu();
        }
      }
      else
      {
        if (!isHorizontalMenu)
        {
          DrawHorizontalMenu();
        }
      }

    }

    private void DrawHorizontalMenu()
    {
      // Clearing detaches the existing group items, which are then re-added, so the same item
      // instances move between the two modes.
      MenuClear();
      MainMenuStrip.Items.Add(MenuFileGroup());
      MainMenuStrip.Items.Add(MenuLayoutGroup());
      MainMenuStrip.Items.Add(MenuFilterGroup());
      MainMenuStrip.Items.Add(MenuViewGroup());
      MainMenuStrip.Items.Add(MenuHelpGroup());
      isHorizontalMenu = true;
    }

    private void DrawVerticalMenu()
    {
      MenuClear();
      var group = new ToolStripMenuItem("&Menu");
      // In vertical mode the File group hides its own Exit item and separator. A separate Exit
      // item bound to the same handler and shortcut is added at the bottom of "&Menu" instead.
      group.DropDownItems.Add(MenuFileGroup(false));
      group.DropDownItems.Add(MenuLayoutGroup());
      group.DropDownItems.Add(MenuFilterGroup());
      group.DropDownItems.Add(MenuViewGroup());
      group.DropDownItems.Add(MenuHelpGroup());
      var mi = new ToolStripMenuItem("Exit", null, TsMnuFileExit_Click, Keys.Alt | Keys.F4);
      group.DropDownItems.Add(new ToolStripSeparator());
      group.DropDownItems.Add(mi);
      group.Margin = new Padding(2, 0, 0, 0);
      MainMenuStrip.Items.Add(group);
      isHorizontalMenu = false;
    }

    private void MenuClear()
    {
      MainMenuStrip.Items.Clear();
    }

    private ToolStripMenuItem MenuFileGroup(bool showExit = true)
    {
      // The visibility set here persists; DrawHorizontalMenu passes the default true to show Exit
      // again.
      TsMnuFileExit.Visible = showExit;
      TsMnuFileExitSeparator.Visible = showExit;
      return TsMnuFile;
    }

    private ToolStripMenuItem MenuViewGroup()
    {
      return TsMnuView;
    }

    private ToolStripMenuItem MenuLayoutGroup()
    {
      return TsMnuLayout;
    }

    private ToolStripMenuItem MenuFilterGroup()
    {
      return TsMnuFilter;
    }

    private ToolStripMenuItem MenuHelpGroup()
    {
      return TsMnuHelp;
    }
  }
}
