/*
 * Turns enum members into KeyType entries on a ParametersList, each holding the translated
 * category, integer value and translated name; AddKeyCodes feeds every value of an enum type
 * through AddKeyCode.
 */
using System;
using QUAVORIX.Admin;
using QUAVORIX.App.Plugin.Admin.Extensions;
using QUAVORIX.Translation;

namespace QUAVORIX.App.Plugin.Admin.Helpers;

internal static class KeyCodeHelper
{
    internal static void AddKeyCode(this ParametersList? parametersList, Enum keyCode)
    {
        string MethodName = nameof(AddKeyCode);
        Valnotia.Diagnostic.Trace.TrcStartMethod(MethodName);

        parametersList ??= [];
        try
        {
            // Unboxing to int throws for enums with another underlying type; the exception is
            // traced and that member is skipped.
            parametersList.Add(new KeyType(keyCode.GetTranslatedEnumCategory(), (int)(object)keyCode,
                Trl.TrlEnum(keyCode), null, null, null));
        }
        catch (Exception ex)
        {
            Valnotia.Diagnostic.Trace.TrcFullException(MethodName, ex);
        }
        Valnotia.Diagnostic.Trace.TrcEndMethod(MethodName);
    }

    internal static void AddKeyCodes(this ParametersList? parametersList, Type codes)
    {
        parametersList ??= [];
        foreach (Enum key in Enum.GetValues(codes))
        {
            parametersList.AddKeyCode(key);
        }
    }
}
