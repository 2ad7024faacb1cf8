/*
 * Event data that carries one unsigned 32-bit value through a plain read/write property.
 */
using System;

namespace PRIRENIX
{
    public class FrmAboutEventArgs : EventArgs
    {
        private uint _dwVarA;
        public uint dwVarA
        {
            get { return _dwVarA; }
            set { _dwVarA = value; }
        }
    }
}
