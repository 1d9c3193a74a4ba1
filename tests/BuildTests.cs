/*
 * Tests that need no scene. A match filter request is written to JSON and read back into a fresh
 * object, and it must then compare equal. A team name is turned into its initials. The
 * child-lookup extensions find a component on a named child, on that child's children, or throw
 * when no child has the name.
 */
using System;
using ChildComponentGetter;
using StringExt;
using UnityEngine;
using Xunit;

public class BuildTests
{
    [Fact]
    public void RequestReadBackFromJsonIsEqualAndAnotherFieldIsNot()
    {
        var request = new GetMatchesByFilterRequest { SportId = 2, MatchType = MatchTypeEnum.Virtual, MatchStatus = GetMatchesByFilterMatchStatusEnum.Live, RequestType = GetMatchesByFilterType.SportModel };
        var copy = new GetMatchesByFilterRequest();
        copy.FromJson(request.ToJsonString());
        // Equal here means the read-back copy matches field by field. Sport, match type, status
        // and request type all survive the round trip.
        Assert.Equal(request, copy);

        // Changing one enum field after the round trip must make the two unequal, so equality
        // looks at that field and is not reference identity.
        copy.MatchStatus = GetMatchesByFilterMatchStatusEnum.Not_Started;
        Assert.NotEqual(request, copy);
    }

    [Fact]
    public void AbbreviationSkipsRepeatedSpaces()
    {
        // Two spaces sit between "Real" and "Madrid", yet only three letters come out: the empty
        // word between the spaces adds nothing.
        Assert.Equal("RMC", "Real  Madrid CF".GetAbbreviation());
    }

    [Fact]
    public void ChildLookupsFindNamedChildOrItsDescendantsAndThrowOnMissingChild()
    {
        var parent = new GameObject("Parent");
        var child = new GameObject("Child");
        var grandChild = new GameObject("GrandChild");
        child.transform.parent = parent.transform;
        grandChild.transform.parent = child.transform;
        var label = grandChild.AddComponent<UILabel>();
        var button = child.AddComponent<UIButton>();

        // The button sits directly on the child named "Child", so the single-level lookup returns
        // that same instance.
        Assert.Same(button, parent.transform.GetComponentFromChild<UIButton>("Child"));
        // The label lives one level lower, on GrandChild, and the single-level lookup does not
        // search below the named child.
        Assert.Null(parent.transform.GetComponentFromChild<UILabel>("Child"));
        Assert.Same(label, parent.transform.GetComponentFromChildChild<UILabel>("Child"));
        // The button's object has no child called "Missing", and the lookup is expected to throw
        // rather than return null.
        Assert.Throws<NullReferenceException>(() => button.GetComponentFromChild<UILabel>("Missing"));
    }
}
