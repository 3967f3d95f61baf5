/*
 * Opens, reuses and closes modeless child windows, each identified by a string id kept in its Tag.
 * Each window's last location and size are stored in settings.Children so it reopens where it was.
 * The Open and Show helpers build a typed args object and pass it to OpenChildForm.
 * ChildFormClosing writes the window's final bounds back into the same list. Entries are found
 * with IndexOf on a new ChildWindow that carries only the Id, so matching depends on how
 * ChildWindow defines equality.
 */
using GALNONIX.Common;
using GALNONIX.CommonControls.FormAboutSimple;
using GALNONIX.Core.Serialization;
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace Decodes
{
  public partial class FormMain
  {
    /// <summary>
    /// Only the most recently opened form of type T is checked. If that form has a different id,
    /// nothing is closed, even when an older T carries the id.
    /// </summary>
    private void CloseChildForm<T>(string id) where T : Form
    {
      var f = Application.OpenForms.OfType<T>().LastOrDefault();
      if (f != null && f.Tag.ToString() == id)
      {
        f.Close();
      }
    }

    private void OpenChildForm<T>(
        string id,
        Form owner,
        bool activate,
        bool resize,
        object args,
        FormStartPosition startPosition = FormStartPosition.CenterParent,
        Point location = new Point()) where T : Form, IChildForm, new()
    {
      // An existing window with this id is restored and shown. Its Args are not replaced, and no
      // second instance or second closing handler is created.
      var target = Application.OpenForms.OfType<T>().LastOrDefault(f => f.Tag?.ToString() == id);
      if (target != null)
      {
        target.WindowState = FormWindowState.Normal;
        target.Show();
      }
      else
      {
        // Tag carries the id that later lookups and ChildFormClosing rely on.
        target = new T
        {
          Tag = id,
          Owner = owner,
          Args = args
        };
        // The new form's own location and size serve as the default layout when no saved entry
        // exists.
        var window = new ChildWindow
        {
          Id = id,
          WindowLayout = new WindowLayout(target.Location, target.Size)
        };
        // Uses the saved layout when one exists. Otherwise the default is added now so the list
        // always has an entry for this id.
        var w = settings.Children.IndexOf(window);
        if (w >= 0)
        {
          window.WindowLayout = settings.Children[w].WindowLayout;
        }
        else
        {
          settings.Children.Add(window);
        }
        target.Font = owner.Font;
        // A saved location of (0,0) is treated as never placed: with (0,0) the startPosition
        // argument decides, for example CenterParent. Any other saved point is applied after Show.
        if (window.WindowLayout.Location.X != 0 || window.WindowLayout.Location.Y != 0)
        {
          target.Show();
          // A Manual start position overrides the saved location with the location argument.
          if (startPosition == FormStartPosition.Manual)
          {
            target.Location = location;
          }
          else
          {
            target.Location = new Point(window.WindowLayout.Location.X, window.WindowLayout.Location.Y);
          }
        }
        else
        {
          target.StartPosition = startPosition;
          target.Show();
          if (startPosition == FormStartPosition.Manual)
          {
            target.Location = location;
          }
        }
        // Callers pass resize false for the settings, columns, maintenance and UDP client windows,
        // so those keep their own size.
        if (resize)
        {
          target.Size = window.WindowLayout.Size;
        }
        target.FormClosing += ChildFormClosing;
      }
      if (activate)
      {
        target.Activate();
      }
    }

    /// <summary>
    /// For the statistics window the menu check is always cleared. The visibility setting is
    /// cleared only when the user closes it, so closing the main window leaves StatisticsVisible as
    /// it was.
    /// </summary>
    private void ChildFormClosing(object sender, FormClosingEventArgs e)
    {
      var form = (Form)sender;
      if (form.Tag != null && form.Tag.ToString() == "StatsDialog")
      {
        if (e.CloseReason != CloseReason.FormOwnerClosing)
        {
          settings.Layout.StatisticsVisible = false;
        }
        TsMnuViewStatistics.Checked = false;
      }
      var window = new ChildWindow
      {
        Id = form.Tag.ToString()
      };
      // RestoreBounds is used when the window is minimized or maximized so the normal-state bounds
      // are stored rather than the current ones.
      var clocation = form.WindowState == FormWindowState.Normal ? form.Location : form.RestoreBounds.Location;
      var csize = form.WindowState == FormWindowState.Normal ? form.Size : form.RestoreBounds.Size;
      window.WindowLayout = new WindowLayout(clocation, csize);
      var w = settings.Children.IndexOf(window);
      if (w >= 0)
      {
        settings.Children[w].WindowLayout = window.WindowLayout;
      }
      else
      {
        settings.Children.Add(window);
      }
    }

    private void OpenCallsignDataForm()
    {
      var args = new FormCallsignDataArgs
      {
        FormTitle = "Callsign Information",
        DBDataFile = dbDataFile,
        DBLookupFile = dbLookupFile,
        Hub = hub
      };
      OpenChildForm<FormCallsignData>("CallsignDialog", this, true, true, args);
    }

    private void OpenStatisticsDataForm()
    {
      var args = new FormStatsArgs
      {
        FormTitle = "Statistics",
        Settings = settings,
        DBDataFile = dbDataFile,
        DBLookupFile = dbLookupFile,
        Hub = hub
      };
      OpenChildForm<FormStatsDialog>("StatsDialog", this, true, true, args);
    }

    private void OpenSettingsForm()
    {
      var args = new FormSettingsArgs
      {
        FormTitle = FormLib.BuildFormTitle("Settings"),
        Settings = settings,
        Hub = hub
      };
      OpenChildForm<FormSettingsDialog>("SettingsDialog", this, true, false, args);
    }

    private void OpenSelectColumnsForm()
    {
      var args = new FormColumnsArgs
      {
        FormTitle = "Select Visible Columns",
        Hub = hub
      };
      OpenChildForm<FormColumnsDialog>("ColumnsDialog", this, true, false, args);
    }

    private void OpenMaintenanceForm()
    {
      var args = new FormMaintenanceArgs
      {
        FormTitle = "Database Export",
        Settings = settings,
        DBDataFile = dbDataFile,
        DBLookupFile = dbLookupFile,
        Hub = hub
      };
      OpenChildForm<FormMaintenanceDialog>("MaintenanceDialog", this, true, false, args);
    }

    private void ShowUdpClientForm(bool startTimer, int instance, int packets)
    {
      var args = new FormUdpClientArgs
      {
        Instance = instance,
        Packets = packets,
        StartTimer = startTimer,
        Port = localUdpPort
      };
      // Each instance gets its own id, for example instance 2 gives "UdpClient2", and so its own
      // window and saved layout.
      var id = string.Format("UdpClient{0}", instance);
      OpenChildForm<FormUdpClient>(id, this, true, false, args);
    }

    private void ShowHelpAboutDialog()
    {
      var args = new About
      {
        Title = "About Decodes V3",
        ValueProductName = "Decodes V3",
        ValueProductVersion = Application.ProductVersion,
        ValueBuildNumber = Assembly.GetEntryAssembly().GetCustomAttribute<AssemblyBuildNumberAttribute>().BuildNumber,
        ValueBuildDate = Assembly.GetEntryAssembly().GetCustomAttribute<AssemblyBuildDateAttribute>().BuildDate,
        ValueCopyright = Assembly.GetEntryAssembly().GetCustomAttribute<AssemblyCopyrightAttribute>().Copyright,
        ValueFramework = Assembly.GetEntryAssembly().GetCustomAttribute<System.Runtime.Versioning.TargetFrameworkAttribute>().FrameworkDisplayName,
        ValueDescription = string.Empty,
        ValueDbVersion = db.Version(),
        LabelProductName = "Product Name",
        LabelProductVersion = "Version",
        LabelBuildNumber = "Build",
        LabelBuildDate = "Build Date",
        LabelDbVersion = "Database Version",
        LabelFramework = "Target Framework",
        LabelCopyright = "Copyright",
        LabelDescription = string.Empty
      };
      OpenChildForm<FormAboutSimple>("AboutDialog", this, true, true, args);
    }

    private void ShowBackupDialog()
    {
      // The backup window receives the same args type and fields as the export window, with only
      // the title changed.
      var args = new FormMaintenanceArgs
      {
        FormTitle = "Database Backup",
        Settings = settings,
        DBDataFile = dbDataFile,
        DBLookupFile = dbLookupFile,
        Hub = hub
      };
      OpenChildForm<FormBackupDialog>("BackupDialog", this, true, true, args);
    }
  }
}
