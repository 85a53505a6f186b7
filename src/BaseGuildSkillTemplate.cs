using System;

/// <summary>
/// One row of the school (guild) skill table: the columns of BaseSchoolSkillTemplate.
/// </summary>
[System.Serializable]
public class BaseGuildSkillTemplate : BaseSchoolSkillTemplate
{
}
