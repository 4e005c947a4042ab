/*
 * Holds one timestamped log message. Setting its time or text raises a property-change
 * notification, so a bound view can update.
 */
using System;

namespace Converter {

    public class EventsItem : System.ComponentModel.INotifyPropertyChanged {
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propertyName) {
            if (PropertyChanged != null) {
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }

        private DateTime _time;
        private string _message;

        public DateTime Time {
            get { return _time; }
            set {
                _time = value;
                OnPropertyChanged("Time");
            }
        }
        public string Message {
            get { return _message; }
            set {
                _message = value;
                OnPropertyChanged("Message");
            }
        }
        /// <summary>
        /// The constructor stamps the item with the local clock time. It assigns through the
        /// property setters rather than the fields, so the notification path runs here too, though
        /// no handler can be attached yet.
        /// </summary>
        public EventsItem(string message) {
            Time = System.DateTime.Now;
            Message = message;
        }
    }
}
