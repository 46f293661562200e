/*
 * Gender labelled through GetDescription; None, the default 0, has an empty label.
 */
using System.ComponentModel;

namespace AmiLite.Enums;

public enum Gender
{
   [Description("")] None = 0,
   [Description("Masculin")] Boy = 1,
   [Description("Féminin")] Girl = 2,
}
