/*
 * An attribute for fields such as enum values that carries a text description in Desc, which stays
 * null with the parameterless constructor.
 */
namespace DrareRo
{
    /// <summary>
    /// 枚举值的描述
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.Field)]
    public class CEnumDesc : System.Attribute
    {
        public string Desc;

        public CEnumDesc()
        {
        }

        public CEnumDesc(string desc)
        {
            Desc = desc;
        }
    }
}
