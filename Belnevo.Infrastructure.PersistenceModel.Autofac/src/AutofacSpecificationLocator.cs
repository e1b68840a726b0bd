/*
 * Resolves specification instances from an Autofac container that a supplied factory returns at
 * each lookup.
 */
using Belnevo.Infrastructure.PersistenceModel.Specifications;
using global::Autofac;
using System;

namespace Belnevo.Infrastructure.PersistenceModel.Autofac.Specifications
{
    public class AutofacSpecificationLocator : ISpecificationLocator
    {
        private readonly Func<IContainer> containerFactory;

        public AutofacSpecificationLocator(Func<IContainer> containerFactory)
        {
            this.containerFactory = containerFactory;
        }

        public TSpecification Resolve<TSpecification, TEntity, TIdentity>() where TSpecification : ISpecification<TEntity, TIdentity>
            where TEntity : class, IGenericEntity<TIdentity>
        {
            // The factory runs on every call, so whichever container it returns then serves this
            // lookup; an unregistered specification type makes Autofac throw.
            return containerFactory().Resolve<TSpecification>();
        }
    }
}
