/*
 * Acts as a view-model for the encoder list and its related drive, search, mix and event lists,
 * each exposed as a bindable ObservableCollection that announces when the whole collection is
 * replaced. Setting SearchFilter builds a case-insensitive literal regex, and RefreshCollection
 * then asks FilterItem about each encoder item and stores the answer in that item's IsVisible
 * flag. Items are hidden by marking them, not by removing them from the collection. After that
 * pass, the selection moves to the first visible item when the current one is null or hidden.
 * Construction adds one startup entry to EventItems.
 */
using Converter;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text.RegularExpressions;

namespace RaldeVex {
    public class ENCODING_ITEMS : System.ComponentModel.INotifyPropertyChanged {
        private ObservableCollection<Encode_Item> encoderItems = new ObservableCollection<Encode_Item>();
        public ObservableCollection<Encode_Item> EncoderItems {
            get { return encoderItems; }
            set {
                encoderItems = value;
                OnPropertyChanged("EncoderItems");
            }
        }

        private Encode_Item selectedItem = new Encode_Item();
        public Encode_Item SelectedItem {
            get { return selectedItem; }
            set {
                selectedItem = value;
                OnPropertyChanged("SelectedItem");
            }
        }

        private ObservableCollection<EventsItem> _events = new ObservableCollection<EventsItem>();
        public ObservableCollection<EventsItem> EventItems {
            get { return _events; }
            set {
                _events = value;
                OnPropertyChanged("EventItems");
            }
        }

        private ObservableCollection<DriveItem> _Drives = new ObservableCollection<DriveItem>();
        public ObservableCollection<DriveItem> Drives {
            get { return _Drives; }
            set {
                _Drives = value;
                OnPropertyChanged("Drives");
            }
        }

        private ObservableCollection<SearchItem> searchItems = new ObservableCollection<SearchItem>();
        public ObservableCollection<SearchItem> SearchItems {
            get { return searchItems; }
            set {
                searchItems = value;
                OnPropertyChanged("SearchItems");
            }
        }

        private ObservableCollection<MixItem> mixItems = new ObservableCollection<MixItem>();
        public ObservableCollection<MixItem> MixItems {
            get { return mixItems; }
            set {
                mixItems = value;
                OnPropertyChanged("MixItems");
            }
        }

        /// <summary>
        /// This is null whenever the filter is null or empty, and IsSearchFilterEmpty is derived
        /// from this field rather than from the filter string.
        /// </summary>
        Regex searchRegex;

        /// <summary>
        /// Returns true for anything that is not an Encode_Item, and for every item when no filter
        /// is set. Otherwise an item stays visible if the pattern occurs in any one of its five
        /// text fields, checked in order and stopping at the first hit.
        /// </summary>
        private bool FilterItem(object obj) {
            var data = obj as Encode_Item;

            if (data == null) return true;

            if (IsSearchFilterEmpty)
                return true;

            if (searchRegex.Match(data.Name).Success)
                return true;
            if (searchRegex.Match(data.FromFormat).Success)
                return true;
            if (searchRegex.Match(data.Path).Success)
                return true;
            if (searchRegex.Match(data.ToName).Success)
                return true;
            if (searchRegex.Match(data.ToPath).Success)
                return true;
            return false;
        }

        private string searchFilter;
        public string SearchFilter {
            get { return searchFilter; }
            set {
                searchFilter = value;
                // Escaping treats the typed text as a literal substring, so "a.b" matches "A.B"
                // but not "axb".
                searchRegex = string.IsNullOrEmpty(value) ? null : new Regex(Regex.Escape(value), RegexOptions.IgnoreCase | RegexOptions.Compiled);
                // The regex must be assigned before refreshing, because FilterItem reads it.
                RefreshCollection();
                OnPropertyChanged("SearchFilter");
                // IsSearchFilterEmpty has no setter of its own, so its change is announced here
                // alongside SearchFilter.
                OnPropertyChanged("IsSearchFilterEmpty");
            }
        }
        public bool IsSearchFilterEmpty { get { return searchRegex == null; } }

        private void RefreshCollection() {
            // With no items there is nothing to mark, and the selection is left as it was.
            if (EncoderItems.Count == 0)
                return;

            foreach (var itm in EncoderItems) {
                itm.IsVisible = FilterItem(itm);
            }

            // Make sure the selected item is still visible, otherwise select first visible as current.
            if (SelectedItem == null || !SelectedItem.IsVisible) {
                // FirstOrDefault yields null when no item is visible, which leaves nothing
                // selected.
                SelectedItem = EncoderItems.FirstOrDefault(x => x.IsVisible);
            }
        }

        public ENCODING_ITEMS() {
            EventItems.Add(new EventsItem("Starting Progrom"));
        }

        /// <summary>
        /// Builds an Encode_Item from the given path and drive flag and appends it to EncoderItems.
        /// </summary>
        public void Test(string path, bool isDrive) {
            Encode_Item _item = new Encode_Item(path, isDrive);
            EncoderItems.Add( _item);
        }

        public void Add(Encode_Item item) {
            EncoderItems.Add(item);
        }

        public void Remove(Encode_Item item) {
            EncoderItems.Remove(item);
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged only when a handler is attached. The name passed in must match
        /// the public property for bindings to react.
        /// </summary>
        private void OnPropertyChanged(string propertyName) {
            if (this.PropertyChanged != null) {
                this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
