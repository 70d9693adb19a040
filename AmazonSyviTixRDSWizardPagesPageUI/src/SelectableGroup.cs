using System.ComponentModel;

namespace Amazon.SyviTix.RDS.WizardPages
{
    /// <summary>
    /// A group that a check box in a list can select.
    /// </summary>
    public class SelectableGroup<T> : INotifyPropertyChanged
    {
        bool _isSelected;

        /// <summary>
        /// Wraps a group.
        /// </summary>
        public SelectableGroup(T innerObject)
        {
            this.InnerObject = innerObject;
        }

        /// <summary>
        /// Raised when IsSelected changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The group.
        /// </summary>
        public T InnerObject { get; private set; }

        /// <summary>
        /// True when the group is selected.
        /// </summary>
        public bool IsSelected
        {
            get { return this._isSelected; }
            set
            {
                if (this._isSelected == value)
                    return;

                this._isSelected = value;
                if (this.PropertyChanged != null)
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs("IsSelected"));
                }
            }
        }
    }
}
