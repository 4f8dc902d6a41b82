/*
 * One daily quest of the daily quests pack: the day it is given on, its quest type, the
 * localization key of its description, its parameters and its rewards.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class DailyQuest
{
    public int Day;
    public string QuestType;
    public string DescriptionKey;
    public List<int> IntParams = new List<int>();
    public List<float> FloatParams = new List<float>();
    public List<int> Rewards = new List<int>();
}
