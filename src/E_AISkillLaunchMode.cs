/// <summary>
/// 施放技能时的技能选择类型
/// </summary>
public enum E_AISkillLaunchMode
{
    /// <summary>
    ///  同时施放所有可以施放的技能
    /// </summary>
    All,

    /// <summary>
    /// 随机选择一个能够施放的技能
    /// </summary>
    RandomOne,

    /// <summary>
    /// 顺序施放，循环
    /// </summary>
    SequentialCycle,
}
