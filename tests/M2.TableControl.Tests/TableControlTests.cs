using System.Linq;
using Fenreria.Interfaces;
using Fenreria.Shared;
using Fenreria.TreePattern;
using M2.Interfaces.TableControl;
using M2.Shared;
using M2.Shared.Routers;
using Xunit;

namespace M2.TableControl.Tests
{
    public class TableControlTests
    {
        // Joined as MotionUtilityCompositionSource joins them: the driver beside
        // M2.TableControl.dll is found, connected, and its rail reports to a registered router.
        [Fact]
        public void FindsAndConnectsTheManualTable()
        {
            var client = new TableControlCLT(new CoreLogicTrunk());
            ITableControl connector = new TableControl(client, new CoreLogicTrunk());
            var devices = (client.GetInterfaceX("TABLE_ENUMERATOR") as ITableEnumerator).Enumerate();
            Assert.Equal(TInfo.Manual, devices.Single());
            connector.Connect(devices[0]);

            var selectConnect = client.GetInterfaceX("HARDWARE") as ITableSelectConnect;
            var motorRouter = new MotorControllerChangeRouter();
            object changed = null;
            motorRouter.MCChanged += sender => changed = sender;
            selectConnect.AddCallback(motorRouter);
            selectConnect.EventRefresh(motorRouter);
            Assert.Same(selectConnect, changed);
            Assert.False(selectConnect.HardwareDetected);

            var railRouter = new RailControlRouter();
            object requested = null;
            railRouter.PositionRequested += sender => requested = sender;
            connector.RailControl.AddCallback(railRouter);
            connector.RailControl.Position = 42.5;
            Assert.Same(connector.RailControl, requested);
            Assert.Equal(42.5, connector.RailControl.CurrentPosition);
        }

        // On a switch of table, listeners of the old rail are moved to the new one.
        [Fact]
        public void RailListenersFollowATableSwitch()
        {
            ITableControl connector = new TableControl(new CoreLogicTrunk(), new CoreLogicTrunk());
            var oldRail = connector.RailControl;
            var router = new RailControlRouter();
            object ready = null;
            router.RailReady += sender => ready = sender;
            oldRail.AddCallback(router);

            connector.Connect(new TInfo("Manual", "M2.Table.Manual.dll", "1"));
            Assert.NotSame(oldRail, connector.RailControl);
            oldRail.PositionSet = 1;
            Assert.Null(ready);
            connector.RailControl.PositionSet = 2;
            Assert.Same(connector.RailControl, ready);
        }

        // A switch to a table with no driver leaves none connected; the previous one connects again.
        [Fact]
        public void ConnectsThePreviousTableAgainAfterASwitchThatLoadedNothing()
        {
            ITableControl connector = new TableControl(new CoreLogicTrunk(), new CoreLogicTrunk());
            var oldRail = connector.RailControl;
            connector.Connect(new TInfo());
            connector.Connect(TInfo.Manual);
            Assert.NotSame(oldRail, connector.RailControl);
        }

        // The manual table's shutter is moved by hand: opening and closing are done at once.
        [Fact]
        public void OpensAndClosesTheManualShutter()
        {
            var shutter = new TableControl(new CoreLogicTrunk(), new CoreLogicTrunk()).ShutterControl;
            shutter.OpenShutter(TaskCanceler.None);
            Assert.False(shutter.IsShutterClosed);
            shutter.CloseShutter(TaskCanceler.None);
            Assert.True(shutter.IsShutterClosed);
        }

        // Routers are held once, null (a listener of another kind) is refused, and a listener that
        // throws does not keep the others from being called.
        [Fact]
        public void CallbacksAreHeldOnceAndOneFailingListenerDoesNotStopTheOthers()
        {
            var callbacks = new ServerChangeCollection<IRailControlChange>();
            var failing = new RailControlRouter();
            failing.RailReady += _ => throw new System.InvalidOperationException();
            var router = new RailControlRouter();
            int calls = 0;
            router.RailReady += _ => calls++;

            Assert.False(callbacks.AddCallback(null));
            Assert.True(callbacks.AddCallback(failing));
            Assert.True(callbacks.AddCallback(router));
            Assert.False(callbacks.AddCallback(router));
            callbacks.CallAll(cb => cb.RailIsReady(null));
            Assert.Equal(1, calls);
        }
    }
}
