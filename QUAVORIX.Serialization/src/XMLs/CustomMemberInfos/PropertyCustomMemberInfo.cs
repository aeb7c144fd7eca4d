/*
 * Adapts a PropertyInfo to ICustomMemberInfo, passing the property's type and GetValue and
 * SetValue straight through so callers can treat properties and fields alike.
 */
using System;
using System.Reflection;

namespace QUAVORIX.Serialization.XMLs.CustomMemberInfos
{
    public class PropertyCustomMemberInfo : ICustomMemberInfo
    {
        private PropertyInfo _info = null;
        public MemberInfo MemberInfo { get { return _info; } }

        public Type Type { get { return _info.PropertyType; } }

        public PropertyCustomMemberInfo(PropertyInfo info)
        {
            _info = info;
        }

        public object GetValue(object obj)
        {
            return _info.GetValue(obj);
        }

        public void SetValue(object obj, object value)
        {
            _info.SetValue(obj, value);
        }
    }
}
