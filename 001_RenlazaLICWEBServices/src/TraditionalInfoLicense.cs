/*
 * Plain result of a license lookup; Licensed holds the check outcome.
 */
namespace Renlaza.LIC.Common.Entities
{
    public class TraditionalInfoLicense
    {
        public int ProductID;
        public string Serial;
        public string ProductVersion;
        public string CDKey;
        public bool Licensed;
    }
}
