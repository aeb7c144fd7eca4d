/*
 * Builds and parses fifteen-character error codes made of a five-character module, a
 * five-character submodule and a five-digit number. All GetErrorCode overloads funnel into the
 * string version, which fills missing names with question marks, pads or cuts each name to five
 * characters and upper-cases the result. Parse splits such a code back into an ErrorMessage, whose
 * accessors then try to map the name parts onto enums.
 */
using System;
using System.Text.RegularExpressions;
using QUAVORIX.Core.CommonLogic;

namespace QUAVORIX.SharedData
{
    public class ErrorMessage
    {
        /// <summary>
        /// Shared by every Parse call; the anchors require exactly fifteen characters, of which the
        /// last five must be digits.
        /// </summary>
        private static Regex _errorCodeRegex = new Regex(@"^(?<MODULE>.{5})(?<SUBMODULE>.{5})(?<CODE>\d{5})$");

        public int ErrorCode { get; set; }

        public string ModuleName { get; set; }

        public string SubModuleName { get; set; }

        public bool IsCoreModule
        {
            get
            {
                QUAVORIXModules dummy;
                // True only when the five-character module text is an QUAVORIXModules name, so a
                // name that GetErrorCode padded or cut usually fails here.
                return Enum.TryParse<QUAVORIXModules>(ModuleName, out dummy);
            }
        }

        public QUAVORIXModules? GetCoreModule()
        {
            if (!IsCoreModule)
            {
                return null;
            }
            QUAVORIXModules res;
            Enum.TryParse<QUAVORIXModules>(ModuleName, out res);
            return res;
        }

        /// <summary>
        /// Enum.TryParse is case-sensitive here, so a name upper-cased by GetErrorCode only matches
        /// a member spelled in capitals; T must be an enum type or TryParse throws.
        /// </summary>
        public T? GetSubModule<T>()
            where T: struct
        {
            T res;
            if (!Enum.TryParse<T>(SubModuleName, out res))
            {
                return null;
            }
            return res;
        }

        public static string GetErrorCode(QUAVORIXModules module, uint code)
        {
            return GetErrorCode(module.ToString(), null, code);
        }

        public static string GetErrorCode(string moduleName, uint code)
        {
            return GetErrorCode(moduleName, null, code);
        }

        /// <summary>
        /// submodule must not be null, since ToString is called on it directly.
        /// </summary>
        public static string GetErrorCode(QUAVORIXModules module, Enum submodule, uint code)
        {
            return GetErrorCode(module.ToString(), submodule.ToString(), code);
        }

        public static string GetErrorCode(string moduleName, string subModuleName, uint code)
        {
            if (string.IsNullOrEmpty(moduleName))
            {
                moduleName = "?????";
            }

            if (string.IsNullOrEmpty(subModuleName))
            {
                subModuleName = "?????";
            }

            moduleName = moduleName.PadRight(5, 'X').Substring(0, 5);
            subModuleName = subModuleName.PadRight(5, 'X').Substring(0, 5);

            // Example: ("Db", null, 42) gives "DBXXX?????00042"; codes above 99999 give six
            // digits, which Parse's pattern then rejects.
            return string.Format("{0}{1}{2:D5}", moduleName, subModuleName, code).ToUpperInvariant();
        }

        public static ErrorMessage Parse(string errorCode)
        {
            var match = _errorCodeRegex.Match(errorCode);
            if (!match.Success)
            {
                return null;
            }

            ErrorMessage message = new ErrorMessage()
            {
                ModuleName = match.Groups["MODULE"].Value,
                SubModuleName = match.Groups["SUBMODULE"].Value,
            };

            int code;
            int.TryParse(match.Groups["CODE"].Value, out code);
            message.ErrorCode = code;

            return message;
        }

       
    }
}
