/*
 * Wraps an OPOSDrawer as a one-drawer IDrawer: the constructor reads class and device names,
 * builds the drawer through the overridable factory, and every later call forwards to that one
 * instance, with Close releasing it.
 */
using System;

using QUAVORIX.Core.Debug;
using QUAVORIX.Utilities;
using QUAVORIX.FrontEnd.Devices.Interfaces;

namespace QUAVORIX.FrontEnd.Devices.Drawers
{
    public class DrawerOPOS : IDrawer
    {
        private readonly OPOSDrawer drawer;

        protected string ClassName
        {
            get;
            private set;
        }

        protected string DeviceName
        {
            get;
            private set;
        }

        public DrawerOPOS(IniValue param)
        {
            this.ClassName = param.ValueOf("Class", "OPOS.CashDrawer");
            // A missing "Name" passes null to OPOSDrawer.
            this.DeviceName = param.ValueOf("Name", null);
            try
            {
                this.drawer = OPOSDrawerFactory();
            }
            catch (Exception exc)
            {
                // Failures are logged and rethrown, so construction fails as a whole.
                Trace.LogException(exc);
                throw;
            }
            Trace.Log("OPOS drawer {0}, class {1} created", this.drawer.DeviceName, this.drawer.ClassName);
        }

        public int NumDrawers
        {
            get { return 1; }
        }

        /// <summary>
        /// Called from the base constructor, so an override runs before a derived constructor body
        /// and sees only ClassName and DeviceName.
        /// </summary>
        protected virtual OPOSDrawer OPOSDrawerFactory()
        {
            Trace.Trc("protected virtual OPOSDrawer OPOSDrawerFactory()");
            return new OPOSDrawer(this.ClassName, this.DeviceName); 
        }

        public bool IsOpen()
        {
            return this.drawer.IsOpen();
        }

        public void Open(int drawerNum)
        {
            this.drawer.OpenDrawer();
        }

        public void Close()
        {
            this.drawer.ReleaseAndClose();
        }
    }
}
