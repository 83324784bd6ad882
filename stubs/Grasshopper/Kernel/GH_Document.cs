// Stand-in for the Grasshopper host: a document of objects and its solution (sources before their targets).
using System.Collections.Generic;
using System.Linq;

namespace Grasshopper.Kernel
{
    public class GH_Document
    {
        private readonly List<IGH_DocumentObject> objects = new List<IGH_DocumentObject>();
        private readonly HashSet<IGH_DocumentObject> expired = new HashSet<IGH_DocumentObject>();
        private readonly object sync = new object();
        private bool solving;
        private bool solveAgain;

        public IList<IGH_DocumentObject> Objects
        {
            get
            {
                lock (sync)
                    return objects.ToList().AsReadOnly();
            }
        }

        /// <summary>
        /// Adds the object (with attributes, laid out) expired, tells it so, and solves when update is set.
        /// </summary>
        public bool AddObject(IGH_DocumentObject docObject, bool update)
        {
            lock (sync)
            {
                if (objects.Contains(docObject))
                    return false;
                objects.Add(docObject);
                expired.Add(docObject);
            }
            (docObject as GH_DocumentObject)?.SetDocument(this);
            if (docObject.Attributes == null)
                docObject.CreateAttributes();
            docObject.Attributes.PerformLayout();
            docObject.AddedToDocument(this);
            if (update)
                NewSolution(false);
            return true;
        }

        /// <summary>
        /// Solves the expired objects, sources before their targets; an object that is solved expires
        /// its targets. A solution asked for while one runs follows it on the same thread.
        /// </summary>
        public void NewSolution(bool expireAllObjects)
        {
            lock (sync)
            {
                if (expireAllObjects)
                    expired.UnionWith(objects);
                if (solving)
                {
                    solveAgain = true;
                    return;
                }
                solving = true;
                solveAgain = false;
            }
            try
            {
                do
                {
                    foreach (var docObject in SolutionOrder())
                    {
                        lock (sync)
                        {
                            if (!expired.Remove(docObject))
                                continue;
                            expired.UnionWith(Targets(docObject));
                        }
                        (docObject as GH_ActiveObject)?.ComputeData();
                    }
                }
                while (NextSolution());
            }
            finally
            {
                lock (sync)
                    solving = false;
            }
        }

        private bool NextSolution()
        {
            lock (sync)
            {
                var again = solveAgain;
                solveAgain = false;
                return again;
            }
        }

        internal void ExpireObject(IGH_DocumentObject docObject, bool recompute)
        {
            lock (sync)
                expired.Add(docObject);
            if (recompute)
                NewSolution(false);
        }

        private static IEnumerable<IGH_Param> Inputs(IGH_DocumentObject docObject)
        {
            if (docObject is GH_Component component)
                return component.Params.Input;
            return docObject is IGH_Param param ? new[] { param } : new IGH_Param[0];
        }

        private IGH_DocumentObject Owner(IGH_Param param)
        {
            return objects.FirstOrDefault(o => o == param
                || (o is GH_Component c && (c.Params.Input.Contains(param) || c.Params.Output.Contains(param))));
        }

        private IEnumerable<IGH_DocumentObject> Sources(IGH_DocumentObject docObject)
        {
            return Inputs(docObject).SelectMany(p => p.Sources).Select(Owner).Where(o => o != null && o != docObject);
        }

        private List<IGH_DocumentObject> Targets(IGH_DocumentObject docObject)
        {
            return objects.Where(o => Sources(o).Contains(docObject)).ToList();
        }

        private List<IGH_DocumentObject> SolutionOrder()
        {
            lock (sync)
            {
                var order = new List<IGH_DocumentObject>();
                var visited = new HashSet<IGH_DocumentObject>();
                foreach (var docObject in objects)
                    Visit(docObject, visited, order);
                return order;
            }
        }

        private void Visit(IGH_DocumentObject docObject, HashSet<IGH_DocumentObject> visited, List<IGH_DocumentObject> order)
        {
            if (!visited.Add(docObject))
                return;
            foreach (var source in Sources(docObject).ToList())
                Visit(source, visited, order);
            order.Add(docObject);
        }
    }
}
