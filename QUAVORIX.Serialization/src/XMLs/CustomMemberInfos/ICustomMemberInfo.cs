using System;
using System.Reflection;

namespace QUAVORIX.Serialization.XMLs.CustomMemberInfos
{
    /// <summary>
    /// A field or a property read and written the same way during deserialization. MemberInfo is
    /// null when the member was not found.
    /// </summary>
    public interface ICustomMemberInfo
    {
        MemberInfo MemberInfo { get; }

        Type Type { get; }

        object GetValue(object obj);

        void SetValue(object obj, object value);
    }
}
