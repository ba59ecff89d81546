namespace DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer
{
    using System;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using System.Xml;
    using System.Xml.Serialization;

    /// <summary>
    /// Class BaseObject
    /// </summary>
    [Serializable]
    public abstract class BaseObject : INotifyPropertyChanged, IChangeTracking
    {
        /// <summary>
        /// The notifying object is changed sync root
        /// </summary>
        private readonly object _notifyingObjectIsChangedSyncRoot = new object();
        /// <summary>
        /// The notifying object is changed
        /// </summary>
        private bool _notifyingObjectIsChanged;

        /// <summary>
        /// The name
        /// </summary>
        private string name;
        /// <summary>
        /// Initializes a new instance of the <see cref="BaseObject"/> class.
        /// </summary>
        public BaseObject()
        {
            // Every property change, other than IsChanged itself, sets IsChanged, so any setter
            // that raises OnPropertyChanged counts as an edit.
            this.PropertyChanged += this.OnNotifiedOfPropertyChanged;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BaseObject"/> class.
        /// </summary>
        /// <param name="name">The name.</param>
        public BaseObject(string name)
            : this()
        {
            // Setting the name in the constructor fires a change, so an object built with a name
            // starts with IsChanged true.
            this.Name = name;
        }

        /// <summary>
        /// Called when [notified of property changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="PropertyChangedEventArgs"/> instance containing the event data.</param>
        private void OnNotifiedOfPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Skipping IsChanged keeps the flag from setting itself again when it is reset to
            // false.
            if (e != null && ! string.Equals(e.PropertyName, "IsChanged", StringComparison.Ordinal))
            {
                this.IsChanged = true;
            }
        }

        #region INotifyPropertyChanged Members

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Gets or sets the name of the module. Name itself cannot be empty or null.
        /// </summary>
        /// <value>The name of the module.</value>
        [XmlAttribute("Name")]
        public string Name
        {
            get
            {
                return this.name;
            }

            set
            {
                this.name = value;
                this.OnPropertyChanged("Name");
            }
        }

        /// <summary>
        /// Called when [property changed].
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion // INotifyPropertyChanged Members

        #region IChangeTracking Members

        /// <summary>
        /// Gets a value that indicates whether the object's property values differ from the version in its last committed state.
        /// </summary>
        /// <value><c>true</c> if this instance is changed; otherwise, <c>false</c>.</value>
        [XmlIgnore]
        public bool IsChanged
        {
            get
            {
                lock (this._notifyingObjectIsChangedSyncRoot)
                {
                    return this._notifyingObjectIsChanged;
                }
            }

            set
            {
                lock (this._notifyingObjectIsChangedSyncRoot)
                {
                    // The event fires only when the value really changes, so setting the same
                    // value twice raises it once.
                    if (!object.Equals(this._notifyingObjectIsChanged, value))
                    {
                        this._notifyingObjectIsChanged = value;
                        this.OnPropertyChanged("IsChanged");
                    }
                }
            }
        }
        #endregion // IChangeTracking Members

        /// <summary>
        /// Accepts the changes.
        /// </summary>
        public void AcceptChanges()
        {
            this.IsChanged = false;
            // For a Program, its work objects, libraries and modules are also reset; any of those
            // lists being null throws here.
            if (this is Program)
            {
                Program p = this as Program;
                foreach (var wo in p.WorkObjects)
                {
                    wo.IsChanged = false;
                }
                foreach (var lib in p.Libraries)
                {
                    lib.IsChanged = false;
                }
                foreach (var mod in p.Modules)
                {
                    mod.IsChanged = false;
                }
            }
        }
    }
}
