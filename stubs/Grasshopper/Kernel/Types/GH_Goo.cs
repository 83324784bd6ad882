// Stand-in for the Grasshopper host: the base of goo types holding one value of type T.
using GH_IO.Serialization;

namespace Grasshopper.Kernel.Types
{
    public abstract class GH_Goo<T> : IGH_Goo
    {
        protected T m_value;

        protected GH_Goo()
        {
        }

        protected GH_Goo(T internal_data)
        {
            m_value = internal_data;
        }

        public virtual T Value
        {
            get { return m_value; }
            set { m_value = value; }
        }

        public abstract bool IsValid { get; }

        public virtual string IsValidWhyNot => IsValid ? string.Empty : "Invalid " + TypeName;

        public abstract string TypeName { get; }

        public abstract string TypeDescription { get; }

        public virtual bool CastFrom(object source)
        {
            return false;
        }

        /// <summary>
        /// Succeeds when the held value is a Q.
        /// </summary>
        public virtual bool CastTo<Q>(out Q target)
        {
            if (m_value is Q value)
            {
                target = value;
                return true;
            }
            target = default(Q);
            return false;
        }

        public abstract IGH_Goo Duplicate();

        public virtual IGH_GooProxy EmitProxy()
        {
            return null;
        }

        public virtual object ScriptVariable()
        {
            return m_value;
        }

        public abstract override string ToString();

        public virtual bool Write(GH_IWriter writer)
        {
            return true;
        }

        public virtual bool Read(GH_IReader reader)
        {
            return true;
        }
    }
}
