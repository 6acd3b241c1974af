/*
 * Holds one object and, through InvokeUpdated, raises Update and then Updated with a caller-chosen
 * sender; the sender starts as the instance itself.
 */
using System;
using System.ComponentModel;

namespace E1UCApp
{
    public class DataObject
    {
        private Object sender;
        private Object obj;
        public Object Obj { get { return obj; } set { obj = value; } }

        public DataObject()
        {
            sender = this;
            obj = new Object();
        }

        public event EventHandler<DataObjectEventArgs> Updated;
        public event EventHandler<DataObjectEventArgs> Update;

        private void OnUpdated(DataObjectEventArgs doea)
        {
            if (Update != null)
                    Update(sender, doea);
            if (Updated != null)
                Updated(sender, doea);
        }
        internal void InvokeUpdated(Object sender, DataObjectEventArgs doea)
        {
            // The sender is stored in the field, so it stays the reported sender until the next
            // InvokeUpdated.
            this.sender = sender;
            OnUpdated(doea);
        }
    }
}
