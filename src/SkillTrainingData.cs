/*
 * Serializable skill training state; IsLock reports locked only while the character level is below
 * UnlockLevel.
 */
using System;

[Serializable]
public class SkillTrainingData
{
	public int UnlockLevel;

	public int MaxLevel = TrainingData.SkillMaxLevel;

	public int Level = 1;

	public bool IsLock(int inCharacterLevel)
	{
		return this.UnlockLevel > inCharacterLevel;
	}
}
