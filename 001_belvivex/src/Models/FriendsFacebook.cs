/*
 * One friend as parsed from the server's JSON, with a selectable IsChecked flag. Setting IsChecked
 * always raises PropertyChanged, even when the value is unchanged, so bound check boxes refresh.
 * The other properties raise no notifications.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace belvivex.Models
{
    public class FriendsFacebook : INotifyPropertyChanged
    {
        private bool _isChecked;
        public string name { get; set; }
        public PictureFacebook picture { get; set; }
        public string id { get; set; }
        
        public bool IsChecked
        {
            get { return _isChecked; }
            set
            {
                _isChecked = value;
                OnPropertyChanged("IsChecked");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
