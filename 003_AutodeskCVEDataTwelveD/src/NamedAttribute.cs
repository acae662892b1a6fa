/*
 * Abstract base for named attributes: a settable name, with AttributeType reporting Unknown unless
 * a subclass overrides it.
 */
namespace Autodesk.CVE.Data.TwelveD
{
    public abstract class NamedAttribute
    {
        public string Name { get; set; }

        public virtual NamedAttributeType AttributeType { get { return NamedAttributeType.Unknown; } }

        protected NamedAttribute(string name)
        {
            Name = name;
        }
    }
}
