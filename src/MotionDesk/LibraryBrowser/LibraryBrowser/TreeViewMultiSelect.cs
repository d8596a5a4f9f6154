using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace torneTec.LibraryBrowser
{
    /// <summary>
    /// Possible TreeView Multi Select (off, on and default) 
    /// </summary>
    public enum TreeViewMultiSelectCollection
    {
        Classic,
        NoMulti,
        Multi
    }

    /// <summary>
    /// The treeview multi select cancel event handler.
    /// </summary>
    public delegate void TreeViewMultiSelectCancelEventHandler(Object sender,
        TreeViewMultiSelectCancelEventArgs e);

    /// <summary>
    /// The treeview multi select cancel event args.
    /// </summary>
    public class TreeViewMultiSelectCancelEventArgs : CancelEventArgs
    {
        private Object currentObject;
        private Object proposedObject;

        /// <summary>
        /// Initializes a new instance of the <see cref="TreeViewMultiSelectCancelEventArgs"/> class. 
        /// </summary>
        /// <param name="current">
        /// The current.
        /// </param>
        /// <param name="proposed">
        /// The proposed.
        /// </param>
        public TreeViewMultiSelectCancelEventArgs(Object current,
            Object proposed)
        {
            this.currentObject = current;
            this.proposedObject = proposed;
        }

        /// <summary>
        /// Gets Current.
        /// </summary>
        public Object Current
        {
            get { return this.currentObject; }
        }

        /// <summary>
        /// Gets Proposed.
        /// </summary>
        public Object Proposed
        {
            get { return this.proposedObject; }
        }
    }
}
