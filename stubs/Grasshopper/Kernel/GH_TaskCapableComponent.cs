// Stand-in for the Grasshopper host: a component solved in two passes around asynchronous tasks.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Grasshopper.Kernel
{
    /// <summary>
    /// The pre-solve pass runs every iteration with InPreSolve set, collecting tasks in TaskList;
    /// the tasks are awaited; then, unless an iteration aborted, a second pass runs every iteration
    /// again and GetSolveResults hands each one the result of the task it scheduled.
    /// </summary>
    public abstract class GH_TaskCapableComponent<T> : GH_Component
    {
        private readonly Dictionary<int, Task<T>> taskOfIteration = new Dictionary<int, Task<T>>();

        protected GH_TaskCapableComponent(string name, string nickname, string description, string category, string subCategory)
            : base(name, nickname, description, category, subCategory)
        {
        }

        public List<Task<T>> TaskList { get; private set; } = new List<Task<T>>();

        protected bool InPreSolve { get; private set; }

        internal override void SolveIterations()
        {
            TaskList = new List<Task<T>>();
            taskOfIteration.Clear();
            var aborted = false;
            InPreSolve = true;
            try
            {
                for (int i = 0; i < IterationCount && !aborted; i++)
                {
                    var access = new GH_DataAccess(this, i);
                    var scheduled = TaskList.Count;
                    SolveInstance(access);
                    if (TaskList.Count > scheduled)
                        taskOfIteration[i] = TaskList[scheduled];
                    aborted = access.Aborted;
                }
            }
            finally
            {
                InPreSolve = false;
            }

            try
            {
                Task.WaitAll(TaskList.ToArray());
            }
            catch (AggregateException)
            {
                // a faulted task reaches its iteration through GetSolveResults
            }

            if (!aborted)
                base.SolveIterations();
        }

        /// <summary>
        /// The result of the task that this iteration scheduled in the pre-solve pass; false when
        /// it scheduled none. A faulted task throws its AggregateException.
        /// </summary>
        protected bool GetSolveResults(IGH_DataAccess DA, out T result)
        {
            result = default(T);
            if (!taskOfIteration.TryGetValue(DA.Iteration, out var task))
                return false;
            result = task.Result;
            return true;
        }
    }
}
