/*
 * Adds or removes a right-click shell verb for a file type under HKEY_CLASSES_ROOT, and declares
 * delegate types for the Window1 partial class.
 */
using System;
using System.ComponentModel;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Ribbon;
using System.Windows.Forms;
using System.Xml.Serialization;
using Microsoft.Win32;
using Un4seen.Bass;
namespace RaldeVex
{
    public partial class Window1 : System.Windows.Window, System.ComponentModel.INotifyPropertyChanged
    {
        private static class FileShellExtension
        {
            public static void Register(string fileType, string shellKeyName, string menuText, string menuCommand)
            {
                // For fileType "txtfile" and shellKeyName "Play" this is "txtfile\shell\Play", the
                // key Explorer reads for the menu entry.
                string shellKey = string.Format(@"{0}\shell\{1}", fileType, shellKeyName);

                using (RegistryKey key = Registry.ClassesRoot.CreateSubKey(shellKey))
                {
                    // A null name writes the key's default value, which holds the menu caption;
                    // the command subkey's default value holds the command line to run.
                    key.SetValue(null, menuText);
                }
                using (RegistryKey key = Registry.ClassesRoot.CreateSubKey(string.Format(@"{0}\command", shellKey)))
                {
                    key.SetValue(null, menuCommand);
                }
            }
            public static void Unregister(string fileType, string shellKeyName)
            {
                string shellKey = string.Format(@"{0}\shell\{1}", fileType, shellKeyName);
                // Removes the verb key together with its command subkey; DeleteSubKeyTree throws
                // if the key does not exist.
                Registry.ClassesRoot.DeleteSubKeyTree(shellKey);
            }
        }
        public delegate void DEL_AddEvent(string message);
      
        public delegate void DEL_ChangePropertis(Object _object, Object value);
        public delegate void DEL_ChangeWindowValue(ToChange change, Object value);
     
        public delegate void DEL_OnADDItem(Encode_Item item, String FileAdding_FileName_TextBlock_Text);

        public delegate void _AddItem(Encode_Item ITEM);

    }
}
