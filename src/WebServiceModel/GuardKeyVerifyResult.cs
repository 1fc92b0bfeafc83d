/*
 * Holds a required boolean and an optional integer id, writes them as XML attributes and reads
 * them back. Equals compares both values.
 */
using System;
using System.Xml.Linq;

namespace Radius.SiriusCAD.Cloud.Common.WebServiceModel
{
    public class GuardKeyVerifyResult
    {
        public bool CorrespondsToParams { get; set; }
        public int? LicIdentityId { get; set; }

        public void FromXML(XElement element)
        {
            if (element == null) throw new ArgumentNullException("element");
            try
            {
                // correspondsToParams is required. bool.Parse accepts true or false in any letter
                // case, so the lowercase text that ToXML writes reads back.
                this.CorrespondsToParams = bool.Parse(element.Attribute("correspondsToParams").Value);
                // A missing licIdentityId gives null. A value that is present but not an integer
                // makes int.Parse throw, and the catch below wraps it.
                this.LicIdentityId = element.Attribute("licIdentityId") == null ? null : (int?)int.Parse(element.Attribute("licIdentityId").Value);
            }
            catch (Exception ex)
            {
                throw new ArgumentException("GuardKeyVerifyResult FromXML parse error", ex);
            }
        }

        public void ToXML(XElement element)
        {
            if (element == null) throw new ArgumentNullException("element");
            // ToLower writes true or false in lowercase; FromXML accepts either case.
            element.Add(new XAttribute("correspondsToParams", this.CorrespondsToParams.ToString().ToLower()));
            if (LicIdentityId != null)
                element.Add(new XAttribute("licIdentityId", this.LicIdentityId.Value.ToString()));
        }

        public override bool Equals(object obj)
        {
            GuardKeyVerifyResult gkvr = obj as GuardKeyVerifyResult;
            if (gkvr == null)
                return false;

            if (this.CorrespondsToParams != gkvr.CorrespondsToParams)
                return false;
            if (!this.LicIdentityId.Equals(gkvr.LicIdentityId))
                return false;

            return true;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
