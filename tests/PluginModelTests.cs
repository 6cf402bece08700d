/*
 * Tests the plugin model's background work and the command's guard, with in-memory fakes in place
 * of the host. Each model call is turned into a task by Outcome, which the test then awaits.
 * Changes records the order of property-change notifications. A gate in the fake operation can
 * hold authentication open, so that the busy state can be checked while it runs.
 */
namespace SecuritySetupPlugin.Tests
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Threading;
    using System.Threading.Tasks;
    using DPSecuritySetupApiLib;
    using SecuritySetupPlugin.Common;
    using SecuritySetupPlugin.Model;
    using Xunit;

    public class PluginModelTests
    {
        private class Operation : IOperation
        {
            /// <summary>
            /// Starts open, so Authenticate returns at once unless a test resets the gate first.
            /// </summary>
            public readonly ManualResetEventSlim Gate = new ManualResetEventSlim(true);

            public bool IsAuthenticated { get; set; }

            public void Authenticate(string password)
            {
                this.Gate.Wait();
                if (password != "secret")
                {
                    throw new UnauthorizedAccessException("Wrong password.");
                }

                this.IsAuthenticated = true;
            }
        }

        /// <summary>
        /// Its event accessors do nothing, so IsBusy is changed directly and no notification is
        /// raised.
        /// </summary>
        private class AsyncModel : IAsyncModel
        {
            public bool IsBusy { get; set; }

            public event PropertyChangedEventHandler PropertyChanged { add { } remove { } }
        }

        /// <summary>
        /// Completes the task with null when the success callback fires, or with the exception when
        /// the failure callback fires, so one await covers both outcomes.
        /// </summary>
        private static Task<Exception> Outcome(Action<Action, Action<Exception>> start)
        {
            var outcome = new TaskCompletionSource<Exception>();
            start(() => outcome.SetResult(null), outcome.SetResult);
            return outcome.Task;
        }

        private static List<string> Changes(PluginModel model)
        {
            var changes = new List<string>();
            // The handler is attached before the test starts any work, so the first IsBusy change
            // is captured.
            model.PropertyChanged += (sender, e) => changes.Add(e.PropertyName);
            return changes;
        }

        [Fact]
        public async Task LoadReportsTheOperationsState()
        {
            var model = new PluginModel(new Operation { IsAuthenticated = true });

            Assert.Null(await Outcome(model.Load));
            Assert.True(model.IsAuthenticated);
            Assert.False(model.IsBusy);
        }

        [Fact]
        public async Task RightPasswordAuthenticatesWhileBusy()
        {
            var operation = new Operation();
            operation.Gate.Reset();
            var model = new PluginModel(operation);
            var changes = Changes(model);

            var outcome = Outcome((succeeded, failed) => model.Authenticate("secret", succeeded, failed));
            // The gate is closed, so the work is still blocked here; IsBusy is already true
            // because Run sets it before it queues the task.
            Assert.True(model.IsBusy);
            operation.Gate.Set();

            Assert.Null(await outcome);
            Assert.True(model.IsAuthenticated);
            Assert.Equal(new[] { "IsBusy", "IsAuthenticated", "IsBusy" }, changes);
        }

        [Fact]
        public async Task WrongPasswordFailsWithTheOperationsException()
        {
            var model = new PluginModel(new Operation());
            var changes = Changes(model);

            var error = await Outcome((succeeded, failed) => model.Authenticate("guess", succeeded, failed));

            Assert.Equal("Wrong password.", error.Message);
            Assert.False(model.IsAuthenticated);
            // The operation throws before the model copies its state, so no IsAuthenticated change
            // is reported between the two IsBusy changes.
            Assert.Equal(new[] { "IsBusy", "IsBusy" }, changes);
        }

        [Fact]
        public void CommandRunsOnlyWhenTheModelIsIdleAndThePredicatePasses()
        {
            var asyncModel = new AsyncModel();
            var command = new RelayCommand(parameter => { }, parameter => parameter != null, asyncModel);

            Assert.True(command.CanExecute("password"));
            Assert.False(command.CanExecute(null));
            asyncModel.IsBusy = true;
            Assert.False(command.CanExecute("password"));
            // The test expects the constructor to reject a null action.
            Assert.Throws<ArgumentException>(() => new RelayCommand(null));
        }
    }
}
