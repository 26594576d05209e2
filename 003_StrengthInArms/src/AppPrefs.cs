/*
 * Holds integer preferences in one static dictionary keyed by string.
 */
using System;
using System.Collections.Generic;

internal class AppPrefs {
    internal static Dictionary<String, int> INTPREFS;

}
