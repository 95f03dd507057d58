/*
 * Accepts an 11-digit string whose first three digits match one of the regex prefixes; null or
 * empty input fails.
 */
using System.Text.RegularExpressions;

public class PhoneNumberCheck
{
    static readonly int Len = 11;

    public static bool Check( string num )
    {
        if ( string.IsNullOrEmpty( num ) )
            return false;
        if ( num.Length != Len )
            return false;
        string pattern = "^((13[0-9])|(15[0-35-9])|(18[05-9]))[0-9]{8}$";
        return Regex.IsMatch( num, pattern );
    }
}
