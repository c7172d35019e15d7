using System.ComponentModel;

namespace elbeNia
{
    /// <summary>
    /// A string that labels bind to through "BoundString"; setting it updates every bound label.
    /// </summary>
    public class StringBinder : INotifyPropertyChanged
    {
        string boundString;

        public event PropertyChangedEventHandler PropertyChanged;

        public string BoundString
        {
            get { return boundString; }
            set
            {
                boundString = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(BoundString)));
            }
        }
    }
}
