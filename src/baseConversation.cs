using System;
using System.Collections.Generic;

public enum eTalkType { Talk, }

/// <summary>
/// A conversation of the conversation table; its lines are the texts {ID}_{line:00}_Talk of its localize file.
/// </summary>
[Serializable]
public class baseConversation
{
    public const string LocalizeKeyTalk = "{0}_{1:00}_Talk";

    public int ID;
    public eTalkType TType;
    public int LineCount;
    [NonSerialized]
    public List<string> Lines = new List<string>();
}
