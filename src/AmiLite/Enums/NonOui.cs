/*
 * No/yes enum; Ext.ToBool and Ext.ToNonOui convert it to and from bool.
 */
namespace AmiLite.Enums;

public enum NonOui
{
   Non = 0,
   Oui = 1,
}
