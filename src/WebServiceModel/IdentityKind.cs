/*
 * Tells which record an identity is built on: none known, an employee or a license.
 */
namespace Radius.SiriusCAD.Cloud.Common.WebServiceModel
{
    public enum IdentityKind
    {
        Unknown = 0,
        Employee = 1,
        License = 2
    }
}
