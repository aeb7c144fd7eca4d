/*
 * Attribute placed at most once on a field, carrying one string value that PermissionOldTrs
 * returns after construction.
 */
using System;

namespace QUAVORIX.FrontEnd.BusinessLogic.DeleteResumeTransaction
{


    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
    public class PermissionOldTrsAttribute : Attribute
    {
        public string PermissionOldTrs { get; }


        public PermissionOldTrsAttribute(string permissionOldTrs)
        {
            PermissionOldTrs = permissionOldTrs;
        }
    }
}
