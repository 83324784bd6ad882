/*
 * Base for components that fetch their results asynchronously through Grasshopper's task-capable
 * solving. In the pre-solve pass, SolveInstance hands each iteration to PresolveInstance, which
 * queues work through ScheduleTask; each queued task first logs in through the shared facade
 * unless logInRequired is cleared. In the output pass the finished result goes to SetOutputData,
 * or SynchronousFallback runs when there is none. Exceptions from either step become warnings.
 */
using Grasshopper.Kernel;
using SdGhClient.Service.Interfaces;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace SdGhClient.Component.TaskCapable
{
    public abstract class ElviDexTaskCapableComponentBase<T> : GH_TaskCapableComponent<T>
    {
        protected readonly ISdGhExternalServicesFacade facade;

        protected ElviDexTaskCapableComponentBase(string name, string nickname, string description,
          string category = "ElviDex", string subCategory = "Client plugin")
            : base(name, nickname, description, category, subCategory)
        {
            facade = SdGhClientContainer.Container.Resolve<ISdGhExternalServicesFacade>();
        }

        /// <summary>
        /// Subclasses set this to false to skip the login step that ScheduleTask puts before every
        /// task.
        /// </summary>
        protected bool logInRequired = true;

        protected ComponentInstanceSource InstanceSource { get; private set; }

        public override bool Read(GH_IO.Serialization.GH_IReader reader)
        {
            // Marks an instance that was loaded from a file; otherwise the property keeps the
            // enum's default value.
            InstanceSource = ComponentInstanceSource.Reader;
            return base.Read(reader);
        }

        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            return base.Write(writer);
        }

        protected void ScheduleTask(Func<Task<T>> taskFunc)
        {
            // Login is awaited inside the same task, so the work never starts before login
            // completes, and a login failure faults the task itself.
            async Task<T> WrapperTask()
            {
                await Login();
                return await taskFunc();
            }
            // Task.Run moves the wrapper off the calling thread, and TaskList holds the tasks
            // whose results the output pass picks up.
            var task = Task.Run(WrapperTask);
            TaskList.Add(task);
        }

        protected void ScheduleTask(params Func<Task<T>>[] taskFunctions)
        {
            // Only this params form checks InPreSolve. A call with a single lambda binds to the
            // non-params overload, because C# prefers the normal form over the expanded one, so
            // that call skips this check.
            if (!InPreSolve)
                throw new Exception("ElviDexTaskCapableComponentBase::ScheduleTask: Task can be only set during 'InPreSolve' phase.\r\n                    " +
                    $"Check if 'InPreSolve' is true and ScheduleTask then, or schedule it in {nameof(PresolveInstance)} " +
                    $"if '{nameof(SolveInstance)} is not overriden");

            foreach (var taskFunction in taskFunctions)
            {
                ScheduleTask(taskFunction);
            }
        }

        protected virtual void AfterSolveInstance(IGH_DataAccess DA)
        {
            // intentionally left empty
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            if (InPreSolve)
            {
                PresolveInstance(DA);
                return;
            }
            var set = false;
            T result = default;

            try
            {
                // False means there is no finished result for this iteration. If the call throws,
                // set stays false, so the fallback runs as well.
                set = GetSolveResults(DA, out result);
            }
            catch (System.Exception ex)
            {
                ReportException(ex);
            }

            if (set)
            {
                try
                {
                    SetOutputData(DA, result);
                }
                catch (System.Exception ex)
                {
                    ReportException(ex);
                }
            }
            else
            {
                SynchronousFallback(DA);
            }

            // Runs after every output pass, whether or not data was set or errors were reported.
            AfterSolveInstance(DA);
        }

        private void ReportException(Exception ex)
        {
            // With two inner failures, the warning holds both messages on separate lines.
            if (ex is AggregateException aggregate)
            {
                var message = string.Join(Environment.NewLine, aggregate.InnerExceptions.Select(e => e.Message));
                AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, message);
                return;
            }
            // Only one level of nesting is unwrapped; deeper inner exceptions are not shown.
            var msg = ex.InnerException != null ? ex.InnerException.Message : ex.Message;
            AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, msg);
        }

        protected abstract void PresolveInstance(IGH_DataAccess DA);

        protected virtual void SynchronousFallback(IGH_DataAccess DA)
        {
            // intentionally left empty            
        }

        protected abstract void SetOutputData(IGH_DataAccess DA, T result);

        private async Task Login()
        {
            if (!logInRequired)
                return;

            await facade.ElviDexSDK.Login(false);
        }
    }
}
