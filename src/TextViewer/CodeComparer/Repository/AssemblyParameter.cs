/*
 * Pairs an integer parameter and an assembly with an optional tag, and gives them value equality
 * over the assembly and the parameter only. The Tag never affects Equals, GetHashCode or the ==
 * and != operators.
 */
using System;
using System.Reflection;


namespace Quest.Schema.Common.UI.TextViewer.CodeComparer.Repository
{
    public class AssemblyParameter
    {
        public int Parameter;
        public Assembly LinkedAssembly;
        public object Tag;

		public static readonly AssemblyParameter Empty = new AssemblyParameter();

        public AssemblyParameter(int nParam, Assembly asmbl, object oTag)
            : this()
        {
            this.Parameter = nParam;
            this.LinkedAssembly = asmbl;
			this.Tag = oTag;
        }

		public AssemblyParameter()
		{

		}

        public override bool Equals(object oObj)
        {
	        if (ReferenceEquals(oObj, null))
		        return false;
			Type typeObj = oObj.GetType();
			if (typeObj != typeof(AssemblyParameter) && !typeObj.IsSubclassOf(typeof(AssemblyParameter)))
				return false;
            AssemblyParameter prmtrThis = (AssemblyParameter)oObj;
            if (this.LinkedAssembly == prmtrThis.LinkedAssembly && this.Parameter == prmtrThis.Parameter)
                return true;
			return false;
        }

        public override int GetHashCode()
        {
            // Uses the same two fields as Equals, so equal instances hash alike; a null assembly
            // contributes 0.
            return 17 * (ReferenceEquals(this.LinkedAssembly, null) ? 0 : this.LinkedAssembly.GetHashCode()) + 97 * this.Parameter;
        }

        public static bool operator ==(AssemblyParameter asmblparam, object oObj)
        {
            // Object.Equals handles either side being null before it calls the overridden Equals,
            // so comparing two null references gives true.
            return Object.Equals(asmblparam, oObj);
        }

        public static bool operator !=(AssemblyParameter asmblparam, object oObj)
        {
            return !Object.Equals(asmblparam, oObj);
        }
    }
}
