/*
 * Tool strip item subclasses that each re-expose the inherited ImageIndex under the name
 * MyImageIndex. Reading or writing that property goes straight to ImageIndex, which picks an image
 * from the owning strip's ImageList. The menu item class also supports Windows Forms data binding
 * and property-change notification.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace TordeTix.Controls
{
    public class MyToolStripItem : ToolStripItem
    {
        public int MyImageIndex
        {
            get
            {
                return ImageIndex;
            }
            set
            {
                ImageIndex = value;
            }
        }
    }

    public class MyToolStripButton : ToolStripButton
    {
        public int MyImageIndex
        {
            get
            {
                return ImageIndex;
            }
            set
            {
                ImageIndex = value;
            }
        }

    }

    public class MyToolStripDropDownItem : ToolStripDropDownItem
    {
        public int MyImageIndex
        {
            get
            {
                return ImageIndex;
            }
            set
            {
                ImageIndex = value;
            }
        }

    }

    public class MyToolStripDropDownButton : ToolStripDropDownButton
    {
        public int MyImageIndex
        {
            get
            {
                return ImageIndex;
            }
            set
            {
                ImageIndex = value;
            }
        }

    }

    public class MyToolStripMenuItem : ToolStripMenuItem, INotifyPropertyChanged, IBindableComponent
    {
        public ControlBindingsCollection DataBindings { get; }
        public BindingContext BindingContext { get; set; }
        /// <summary>
        /// DataBindings and BindingContext make the item bindable even though it is not a Control.
        /// Giving it its own binding context lets bindings resolve without a parent form.
        /// </summary>
        public MyToolStripMenuItem()
        {
            DataBindings = new ControlBindingsCollection(this);
            BindingContext = new BindingContext();
        }
        public int MyImageIndex
        {
            get
            {
                return ImageIndex;
            }
            set
            {
                ImageIndex = value;
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// When this is called without an argument from a property setter, the compiler fills in
        /// that property's name.
        /// </summary>
        public void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

    }

}
