using Fenreria.TreePattern;
using M2.Interfaces.RFIDControl;
using M2.Interfaces.TableControl;
using M2.Shared;
using M2.Shared.Routers;
using Xunit;

namespace Base.Tests
{
    public class TableTests
    {
        // With no hardware MotionUtility connects the manual table the table control is already
        // on, through a new TInfo; equal by value, it keeps the driver and its controls (and
        // their listeners) instead of loading the driver again.
        [Fact]
        public void ConnectingTheTableAlreadyConnectedKeepsItsControls()
        {
            ITableControl connector = new M2.TableControl.TableControl(new CoreLogicTrunk(), new CoreLogicTrunk());
            var rail = connector.RailControl;

            connector.Connect(new TInfo("Manual", "M2.Table.Manual.dll", "0"));

            Assert.Same(rail, connector.RailControl);
        }

        // The attenuation view follows a table switch (unplugged, back to manual): its listener
        // moves to the new attenuator and is brought up to date, the old one reaches it no more,
        // and a status that does not change is not sent again.
        [Fact]
        public void AttenuationListenersFollowATableSwitchAndHearOnlyRealChanges()
        {
            ITableControl connector = new M2.TableControl.TableControl(new CoreLogicTrunk(), new CoreLogicTrunk());
            var oldAttenuator = connector.AttenuationControl;
            var router = new AttenuationControlRouter();
            int changes = 0;
            router.StatusChange += _ => changes++;
            oldAttenuator.AddCallback(router);

            connector.Connect(new TInfo("Manual", "M2.Table.Manual.dll", "1"));
            Assert.Equal(1, changes);
            oldAttenuator.Increase();
            Assert.Equal(1, changes);
            connector.AttenuationControl.Increase();
            connector.AttenuationControl.Decrease();
            Assert.Equal(2, changes);
        }

        // A fused silica lens is computed with fused silica's dispersion: about 1.4585 at the
        // helium d line (587.6 nm), where N-BK7's coefficients give 1.5168.
        [Fact]
        public void FusedSilicaUsesItsOwnRefractiveIndex()
        {
            Assert.Equal(1.4585, LensCalculations.RefractiveIndex(MaterialEnum.Fused_Silica, 587.6), 4);
        }
    }
}
