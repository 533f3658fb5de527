/*
 * Holds one list entry's display data, translating title and link on each read and notifying
 * bindings when the title changes.
 */
using System;

using System.ComponentModel;
using elvoro.Resources;
using elvoro.Helpers;

namespace elvoro
{
    public class ListViewItem : INotifyPropertyChanged
    {
        public String _title;
        public String Title {
            get
            {
                // The stored value stays untranslated; translation happens on each read.
                return _title.Translate();
            }
            set
            {
                _title = value;
                // The event is null when nothing subscribes, so this check skips raising it.
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("Title"));
                }
                
            }
        }
        public string IconSource { get; set; }
        private string _url;
        public string URL {
            get { return _url.Translate(); }
            set { _url = value; }

        }

        public string LANG { get; set; }
        /// <summary>
        /// PropertyChanged for bound data
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
    }
}
