/*
 * Adapts a FieldInfo to ICustomMemberInfo, passing the field's type and value access straight
 * through so callers can treat fields and properties alike.
 */
using System;
using System.Reflection;

namespace QUAVORIX.Serialization.XMLs.CustomMemberInfos
{
    public class FieldCustomMemberInfo : ICustomMemberInfo
    {
        private FieldInfo _info = null;
        public MemberInfo MemberInfo { get { return _info; } }

        public Type Type { get { return _info.FieldType; } }

        public FieldCustomMemberInfo(FieldInfo fieldInfo)
        {
            _info = fieldInfo;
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
