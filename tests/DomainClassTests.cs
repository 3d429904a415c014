/*
 * Checks that cloning States copies the tiller list and each tiller's leaf list, so edits to the
 * clone leave the original intact. It also checks that ClearValues zeroes values on the clone
 * only.
 */
using System.Collections.Generic;
using JALDALIN.Cassandra.CaneML.Interfaces;
using Xunit;

namespace Program.Tests
{
    public class DomainClassTests
    {
        static States StatesWithOneLeaf()
        {
            var tiller = new TillerStates { StalkHeight = 5 };
            tiller.LeafStates.Add(new LeafStates());
            return new States { AerialDryMass = 2, TillerStates = new List<TillerStates> { tiller } };
        }

        [Fact]
        public void CloneOwnsItsTillersAndClearValuesZeroes()
        {
            var original = StatesWithOneLeaf();
            var clone = (States)original.Clone();

            clone.TillerStates[0].LeafStates.Clear();
            clone.TillerStates[0].StalkHeight = 9;
            clone.TillerStates.Add(new TillerStates());

            // Each assertion on original matches one edit above: the cleared leaf list, the new
            // stalk height and the added tiller.
            Assert.Single(original.TillerStates);
            Assert.Single(original.TillerStates[0].LeafStates);
            Assert.Equal(5, original.TillerStates[0].StalkHeight);
            Assert.Equal(2, clone.AerialDryMass);

            Assert.True(clone.ClearValues());
            Assert.Equal(0, clone.AerialDryMass);
            // Adding a tiller after ClearValues shows that the clone's list is still usable rather
            // than null.
            clone.TillerStates.Add(new TillerStates());
            Assert.Equal(2, original.AerialDryMass);
        }
    }
}
