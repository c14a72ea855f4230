/*
 * Holds one character's level, experience, equipment, appetite, mood and rank data as public
 * fields, which Unity can serialize because of [Serializable].
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System;
using UnityEngine;

[Serializable]
public class CharacterData
{
  public int character_id;
  public int character_level;
  public int character_exp;
  public int character_allexp;
  public string character_equip;
  public int character_appetite;
  public int character_mood;
  public int character_rank_lv;
  /// <summary>
  /// Stays null after plain construction, so assign a list before adding entries.
  /// </summary>
  public List<int> character_rank_skill;
}
