/*
 * Sends one contact update through the broker and checks what the processor does with it. The
 * message carries one address, a bounced status and one demographic value, and every business
 * lookup answers with the same single target group. The handler must therefore be called first for
 * the bounced status of that group and then for the demographic field. The business service must
 * be asked once, no warning may be logged and the task creator must stay untouched.
 */
using System;
using System.Linq;
using update.Configuration.Contracts;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Services;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.PlugIns.Lyris.SyncMiddleware.Consumer.Contracts.Processing;
using update.PlugIns.Lyris.SyncMiddleware.Consumer.Contracts.Schema;
using update.PlugIns.Lyris.SyncMiddleware.Consumer.Contracts.Services;
using Xunit;

namespace update.PlugIns.Lyris.Tests
{
    public class ContactUpdateTests
    {
        // The plug-in's own processor handles the contact update inside a server user session; the CRM services it
        // resolves (session, Lyris business service, contact update handler, task creator) are recorders.
        [BrokerFact]
        public void ContactUpdateFromTheBrokerChangesTheStatusAndFieldsOfEachTargetGroupWithoutTasksOnSuccess()
        {
            // The one target group that every lookup returns; the test later checks that the
            // handler receives this same instance.
            var targetGroup = new Recorder<IBusinessObject>().Instance;
            // OnCall ignores the method name, so any business service call answers with this
            // one-element array.
            var business = new Recorder<ILyrisBusinessService> { OnCall = (name, args) => new[] { targetGroup } };
            // Only the demographic call gets a result, an outcome saying the field was updated,
            // which is the case in which the test expects no task; every other handler call
            // returns null.
            var handler = new Recorder<ILyrisContactUpdateHandler>
            {
                OnCall = (name, args) => name == "SetCrmFieldByLyrisDemographicValue"
                    ? new LyrisSetFieldByDemographicValueResult { Outcome = LyrisSetFieldByDemographicValueOutcome.CrmFieldUpdatedFromDemographicValue }
                    : null
            };
            var tasks = new Recorder<IRepLyrisTaskCreator>();
            var application = new Recorder<ICrmBaseApplication>();

            // No processor recorder is passed; the lambda receives the root container and
            // registers the recorded services in it.
            using (var host = new BrokerHost(null, root =>
            {
                root.Add<ICrmBaseApplication>(application.Instance);
                root.Add<IConfigurationSession>(new Recorder<IConfigurationSession>().Instance);
                root.Add<ILyrisBusinessService>(business.Instance);
                root.Add<ILyrisContactUpdateHandler>(handler.Instance);
                root.Add<IRepLyrisTaskCreator>(tasks.Instance);
            }))
            {
                // Set once the host exists because get_Services must return host.Root.
                // CreateUserSession answers with a new Session over the container passed as its
                // first argument.
                application.OnCall = (name, args) => name == "get_Services" ? host.Root
                    : name == "CreateUserSession" ? new Session((IServiceContainer)args[0]).Instance : null;
                host.Send("<ContactDataUpdateMessage xmlns=\"http://www.example.org/JMSMessageFormat\" SiteID=\"site\" MailingListID=\"ml7\">" +
                          "<ContactUpdateDetail Email=\"a@b.example\" Status=\"BOUNCED\" TimeStamp=\"2026-01-02T03:04:05\">" +
                          "<Demographics><Demographic ID=\"3\" Value=\"on\"/></Demographics></ContactUpdateDetail></ContactDataUpdateMessage>");

                // The status call comes before the field call, and its first argument must be the
                // very target group the lookup returned.
                Assert.True(handler.Calls.TryTake(out var status, TimeSpan.FromSeconds(20)), "the contact update did not reach the handler");
                Assert.Equal("ProcessLyrisContactStatusBounced", status.Item1);
                Assert.Same(targetGroup, status.Item2[0]);
                Assert.True(handler.Calls.TryTake(out var field, TimeSpan.FromSeconds(20)));
                Assert.Equal("3", ((DemographicValueType)field.Item2[0]).ID);
                // The lookup is keyed by the address and the mailing list, with a third argument
                // left null.
                Assert.Equal(new object[] { "a@b.example", "ml7", null }, business.Calls.Single().Item2);
                // A short wait, since processing has already reached the handler; any warning
                // found becomes the failure message.
                Assert.False(host.Log.Warnings.TryTake(out var warning, TimeSpan.FromSeconds(1)), warning);
                Assert.Empty(tasks.Calls);
            }
        }

        /// <summary>
        /// A recorded session: Services answers with the container it was created over, User with a
        /// fixed recorded principal, and every other member with null.
        /// </summary>
        private sealed class Session : Recorder<ICrmBaseSession>
        {
            public Session(IServiceContainer services)
            {
                var user = new Recorder<ICrmPrincipalBase>().Instance;
                OnCall = (name, args) => name == "get_Services" ? services : name == "get_User" ? user : null;
            }
        }
    }
}
