/*
 * Holds two string lists, WENs and WKOs, each starting empty.
 */
using System.Collections.Generic;


public class WrongAnswers
{
    public List<string> WENs = new List<string>();
    public List<string> WKOs = new List<string>();
}
