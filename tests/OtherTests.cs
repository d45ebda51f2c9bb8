/*
 * Tests the Birds scene: launching birds with GameManager handing the sling to the next one, the
 * SpineBasic animation state switching, and the test component's angle. Each check goes through
 * Play's typed commands and then reads the components directly.
 */
using System.Reflection;
using Spine.Unity;
using UnityEngine;
using Xunit;

// The birds with their GameManager, SpineBasic and test.
public class OtherTests : Play
{
    [Fact]
    public void ReleasedBirdLeavesWithABlastAndTheNextTakesTheSling()
    {
        Start("Birds");
        var second = O("Bird2");
        // The waiting bird has both its Bird script and spring turned off until its turn.
        Assert.False(second.GetComponent<Bird>().enabled || second.GetComponent<SpringJoint2D>().enabled);
        Run("press Bird1 -6 -1", "drag -12 -1");
        // A drag to x -12 is clamped to x -9, 3 units from the sling point.
        Assert.Equal(new Vector3(-9, -1, 0), O("Bird1").transform.position);
        // a bird in flight does not follow the mouse
        Run("release Bird1", "wait 0.2", "put Bird1 5 0", "press Bird1 5 0", "drag -8 -2", "release Bird1", "wait 4.8");
        Assert.True(On("Bird1"));
        Run("wait 0.2");
        // The bird is removed between 5.0 and 5.2 s after release, leaving a Boom at the spot it
        // was moved to.
        Assert.False(On("Bird1"));
        Assert.Equal(new Vector3(5, 0, 0), O("Boom(Clone)").transform.position);
        // Only the second bird is left in the GameManager list.
        Assert.Equal(new[] { second.GetComponent<Bird>() }, GameManager._instance.birds);
        Run("press Bird2 -7.5 -3.5", "drag -8 -2");
        Assert.Equal(new Vector3(-8, -2, 0), second.transform.position);
        Assert.True(second.GetComponent<SpringJoint2D>().enabled);
    }

    [Fact]
    public void SpineBasicPlaysItsAnimationsLoopingWithoutRestartsAndListens()
    {
        Start("Birds");
        var spine = C<SpineBasic>("SpineBasic");
        var state = C<SkeletonAnimation>("SpineBasic").state;
        Run("click SpineBasic SetCharacterState anim01");
        var entry = state.GetCurrent(0);
        Assert.True(entry.Loop);
        Run("click SpineBasic SetCharacterState anim01");
        // Asking for the state that is already playing keeps the same track entry instead of
        // restarting it.
        Assert.Same(entry, state.GetCurrent(0));
        Run("click SpineBasic SetCharacterState anim02");
        Assert.Equal("anim02", state.GetCurrent(0).Animation.Name);
        Run("click SpineBasic SetCharacterState jump");
        // The jump state plays anim03, and the previous state is recorded.
        Assert.Equal("anim03", state.GetCurrent(0).Animation.Name);
        Assert.Equal(("jump", "anim02"), (spine.currentState, spine.previousState));
        // Reads the Event delegate by reflection to check that a listener has been added.
        var listeners = typeof(Spine.AnimationState).GetField("Event", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(state);
        Assert.NotNull(listeners);
    }

    [Fact]
    public void TestMeasuresTheAngleFromForwardToA()
    {
        Start("Birds");
        O("test").transform.rotation = Quaternion.Euler(0, 90, 0);
        Run("wait 0.02");
        // With forward turned to +x by a 90° y rotation, one step later the angle is about 53.13.
        Assert.Equal(53.13f, C<test>("test").angle, 2);
    }
}
