/*
 * Tests the persistence model's building blocks: entity equality by type and id, lookup of
 * enumeration members, and a repository that resolves a queryable specification from an Autofac
 * container. ListConvertor provides an in-memory list as the specification's query source, so no
 * unit of work or database is involved.
 */
namespace Belnevo.Infrastructure.Tests
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Autofac;
    using Belnevo.Infrastructure.PersistenceModel;
    using Belnevo.Infrastructure.PersistenceModel.Autofac.Specifications;
    using Belnevo.Infrastructure.PersistenceModel.Repositories;
    using Belnevo.Infrastructure.PersistenceModel.Specifications;
    using Belnevo.Infrastructure.PersistenceModel.Specifications.Queryable;
    using Xunit;

    public class Order : Entity
    {
        /// <summary>
        /// An id of 0 makes the entity transient for equality.
        /// </summary>
        public Order(long id, int amount = 0) { Id = id; Amount = amount; }
        public override long Id { get; protected set; }
        public int Amount { get; set; }
    }

    public class Invoice : Entity
    {
        public Invoice(long id) { Id = id; }
        public override long Id { get; protected set; }
    }

    /// <summary>
    /// The constructor is private, so the two static members are the only Priority values.
    /// </summary>
    public class Priority : Enumeration
    {
        public static readonly Priority Low = new Priority(1, "Low", "Low priority");
        public static readonly Priority High = new Priority(2, "High", "High priority");
        private Priority(int value, string shortName, string longName) : base(value, shortName, longName) { }
    }

    public class ListConvertor : IUnitOfWorkConvertor
    {
        public List<Order> Orders = new List<Order>();

        public IQueryable<TEntity> ToQueryable<TEntity, TIdentity>(IUnitOfWork unitOfWork) where TEntity : class, IGenericEntity<TIdentity>
        {
            // The Cast only succeeds for TEntity = Order; the unit-of-work argument is ignored.
            return Orders.Cast<TEntity>().AsQueryable();
        }
    }

    public class LargeOrderSpecification : QueryableSpecification<Order, long>
    {
        public LargeOrderSpecification(IUnitOfWorkConvertor convertor) : base(convertor) { }

        public LargeOrderSpecification AtLeast(int amount)
        {
            // Adds an Amount filter to the specification and returns it so that ToResult can be
            // chained.
            Where(o => o.Amount >= amount);
            return this;
        }
    }

    public class OrderRepository : GenericRepository<Order, long>
    {
        /// <summary>
        /// The first base argument is null; in these tests the query source is the convertor, which
        /// never reads a unit of work.
        /// </summary>
        public OrderRepository(ISpecificationLocator locator) : base(null, locator) { }
    }

    public class PersistenceModelTests
    {
        [Fact]
        public void EntitiesAreEqualByTypeAndPersistentId()
        {
            var order = new Order(5);
            Assert.Equal(order, new Order(5));
            Assert.Equal(order.GetHashCode(), new Order(5).GetHashCode());
            Assert.NotEqual(order, new Order(6));
            // An Invoice with the same id is not equal, so the type counts as well as the id.
            Assert.False(order.Equals(new Invoice(5)));
            // Two transient entities with id 0 are not equal even though their ids match.
            Assert.NotEqual(new Order(0), new Order(0));
            var transient = new Order(0);
            // The same transient instance is still equal to itself.
            Assert.True(transient.Equals(transient));
        }

        [Fact]
        public void EnumerationMembersAreFoundByValueAndName()
        {
            // GetAll returns the members in declaration order, Low and then High.
            Assert.Equal(new[] { Priority.Low, Priority.High }, Enumeration.GetAll<Priority>());
            Assert.Same(Priority.High, Enumeration.FromValue<Priority>(2));
            Assert.Same(Priority.Low, Enumeration.FromShortName<Priority>("Low"));
            // There is no member with value 3, so lookup throws instead of returning null.
            Assert.Throws<InvalidEnumerationException>(() => Enumeration.FromValue<Priority>(3));
        }

        [Fact]
        public void RepositorySpecificationFiltersTheQueryableSource()
        {
            // Amounts are 10, 500 and 200 for ids 1, 2 and 3.
            var convertor = new ListConvertor { Orders = { new Order(1, 10), new Order(2, 500), new Order(3, 200) } };
            var builder = new ContainerBuilder();
            builder.RegisterInstance(convertor).As<IUnitOfWorkConvertor>();
            builder.RegisterType<LargeOrderSpecification>();
            var container = builder.Build();
            var repository = new OrderRepository(new AutofacSpecificationLocator(() => container));

            // Specify resolves the specification from the container, which injects the convertor;
            // AtLeast(100) keeps amounts 500 and 200.
            var result = repository.Specify<LargeOrderSpecification>().AtLeast(100).ToResult();

            Assert.Equal(2, result.Count());
            // Sorting by amount descending puts 500 (id 2) before 200 (id 3).
            Assert.Equal(new long[] { 2, 3 }, result.OrderByDescending(o => o.Amount).ToList().Select(o => o.Id));
        }

        [Fact]
        public void UnresolvableSpecificationIsReportedAsPersistenceError()
        {
            var container = new ContainerBuilder().Build();
            var repository = new OrderRepository(new AutofacSpecificationLocator(() => container));
            // With nothing registered, resolving the specification is reported as a
            // PersistenceException.
            Assert.Throws<PersistenceException>(() => repository.Specify<LargeOrderSpecification>());
        }
    }
}
