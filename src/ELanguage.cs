/// <summary>
/// 语言国际化 对应 simple_language
/// </summary>
public enum ELanguage
{
    /// <summary>
    /// 繁体中文
    /// </summary>
    ChineseTraditional, 
    /// <summary>
    /// 简体中文
    /// </summary>
    ChineseSimplified,
    /// <summary>
    /// 英语
    /// </summary>
    English,
    /// <summary>
    /// 日语
    /// </summary>
    Japanese,
    /// <summary>
    /// 韩语
    /// </summary>
    Korean,
    /// <summary>
    /// 泰语
    /// </summary>
    Thai,
    /// <summary>
    /// 越南语
    /// </summary>
    Vietnamese,
    /// <summary>
    /// 德语
    /// </summary>
    German,
    /// <summary>
    /// 法语
    /// </summary>
    French,
    /// <summary>
    /// 西班牙语
    /// </summary>
    Spanish,
    /// <summary>
    /// 多语言支持的数量
    /// </summary>
    Max
}
