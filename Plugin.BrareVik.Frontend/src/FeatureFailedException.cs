/*
 * Exception that carries a feature's description in FeatureDescription; the constructor passes
 * nothing to the base class.
 */
using System;

namespace Plugin.BrareVik.Frontend
{
    public class FeatureFailedException : ApplicationException
    {
        public string FeatureDescription;

        public FeatureFailedException(string featureDescription)
        {
            FeatureDescription = featureDescription;
        }
    }
}
