/*
 * Code-behind whose constructor only loads the XAML-defined layout.
 */
using System.Windows;

namespace JTAlertV2.Manager.Windows.DBQuery;

public partial class DBQueryWindow
{
    public DBQueryWindow()
    {
        InitializeComponent();
    }
}
