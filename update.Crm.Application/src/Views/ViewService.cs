using System;
using update.Crm.Contracts.Views;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;

namespace update.Crm.Views
{
    /// <summary>
    /// Session-scoped service whose commands build the list and search views of the configuration's SearchAndList
    /// and FieldControl units, the tree views of its TreeView units, the timeline views of its Timeline units and the expand views of its Expand units.
    /// </summary>
    [Export(typeof(IViewService), Scope = "update/Session/CrmBase")]
    internal sealed class ViewService : IViewService
    {
        private readonly IServiceLocator _services;

        public ViewService(IServiceLocator services)
        {
            if (services == null)
            {
                throw new ArgumentNullException("services");
            }

            _services = services;
        }

        public T CreateCommand<T>() where T : ICommand
        {
            ICommand command = null;

            if (typeof(T) == typeof(IBuildListViewCommand))
            {
                command = new BuildListViewCommand(_services);
            }
            else if (typeof(T) == typeof(IBuildSearchViewCommand))
            {
                command = new BuildSearchViewCommand(_services);
            }
            else if (typeof(T) == typeof(IBuildTreeViewCommand))
            {
                command = new BuildTreeViewCommand(_services);
            }
            else if (typeof(T) == typeof(IBuildTimelineViewCommand))
            {
                command = new BuildTimelineViewCommand(_services);
            }
            else if (typeof(T) == typeof(IBuildExpandViewCommand))
            {
                command = new BuildExpandViewCommand(_services);
            }

            if (command == null)
            {
                throw new NotSupportedException("A command with the specified type is not supported.");
            }

            return (T)command;
        }
    }
}
