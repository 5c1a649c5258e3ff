/*
 * Holds a fixed table of one-character strings as static readonly fields: the lowercase letters a
 * to z under fields of the same name, the ten digits, common punctuation and brackets, a space,
 * and an empty string. Nothing is computed here. Every value is set once when the type is
 * initialized, and callers read the fields through the class name without needing an instance.
 */
using UnityEngine;

/// <summary>
/// Derives from MonoBehaviour but declares no instance state, so a copy attached to a scene object
/// adds nothing beyond the shared static fields.
/// </summary>
public class H : MonoBehaviour {

    /// <summary>
    /// Because these are static readonly rather than const, the values cannot be used in switch
    /// case labels or attribute arguments.
    /// </summary>
    public static readonly string a = "a";
    public static readonly string b = "b";
    public static readonly string c = "c";
    public static readonly string d = "d";
    public static readonly string e = "e";
    public static readonly string f = "f";
    public static readonly string g = "g";
    public static readonly string h = "h";
    public static readonly string i = "i";
    public static readonly string j = "j";
    public static readonly string k = "k";
    public static readonly string l = "l";
    public static readonly string m = "m";
    public static readonly string n = "n";
    public static readonly string o = "o";
    public static readonly string p = "p";
    public static readonly string q = "q";
    public static readonly string r = "r";
    public static readonly string s = "s";
    public static readonly string t = "t";
    public static readonly string u = "u";
    public static readonly string v = "v";
    public static readonly string w = "w";
    public static readonly string x = "x";
    public static readonly string y = "y";
    public static readonly string z = "z";

    /// <summary>
    /// n1 to n9 hold the digits one to nine, and n0 holds zero.
    /// </summary>
    public static readonly string n1 = "1";
    public static readonly string n2 = "2";
    public static readonly string n3 = "3";
    public static readonly string n4 = "4";
    public static readonly string n5 = "5";
    public static readonly string n6 = "6";
    public static readonly string n7 = "7";
    public static readonly string n8 = "8";
    public static readonly string n9 = "9";
    public static readonly string n0 = "0";

    public static readonly string s1 = "!";
    public static readonly string s2 = "@";
    public static readonly string s3 = "#";
    public static readonly string s4 = "$";
    public static readonly string s5 = "%";
    public static readonly string s6 = "^";
    public static readonly string s7 = "&";
    public static readonly string s8 = "*";
    public static readonly string s9 = "(";
    public static readonly string s0 = ")";
    public static readonly string h1 = "-";
    public static readonly string h2 = "_";
    public static readonly string h3 = "=";
    public static readonly string h4 = "+";
    /// <summary>
    /// h5 and h7 are escaped in source; at run time they hold a single double quote and a single
    /// backslash.
    /// </summary>
    public static readonly string h5 = "\"";
    public static readonly string h6 = "'";
    public static readonly string h7 = "\\";
    public static readonly string h8 = "{";
    public static readonly string h9 = "}";
    public static readonly string h0 = "/";
    public static readonly string i1 = ":";
    public static readonly string i2 = ",";
    public static readonly string i3 = ".";
    public static readonly string i4 = " ";
    /// <summary>
    /// string.Empty, so joining this value adds no characters.
    /// </summary>
    public static readonly string i0 = string.Empty;


}
