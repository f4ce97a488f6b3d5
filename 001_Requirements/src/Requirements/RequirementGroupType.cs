/*
 * How requirements in a group combine: And is 0, Or is 1.
 */
namespace Requirements
{
public enum RequirementGroupType
{
	And,
	Or
}
}
