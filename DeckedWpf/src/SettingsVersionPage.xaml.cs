/*
 * Exposes the registered version and the machine code as read-only bindable properties for a
 * settings page; the machine code is regenerated on every read.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using FirstFloor.ModernUI.Windows;
using System.Windows.Controls.Primitives;
using DeckedWpf;

namespace DeckedWpf {
  public partial class SettingsVersionPage : UserControl {
    public SettingsVersionPage() {
      InitializeComponent();
    }

    public string Version { get { return Registration.Version; } }
    public string MachineId { get { return DeckedWpf.security.MachineCodeGen.getMachineCode().ToString(); } }
  }
}
