using UnityEngine;
using Xunit;

public class ButtonEffectTests
{
    [Fact]
    public void PressedButtonShrinksAndComesBackOnRelease()
    {
        Engine.Reset(System.IO.Path.GetTempPath(), 1);
        GameObject button = null;
        Engine.Build(() =>
        {
            new GameObject("Main Camera").AddComponent<buttonEffect>();
            button = new GameObject("backCredits");
        });
        Engine.Pointer = button;
        Engine.Press(Vector3.zero);
        Engine.Step();
        Assert.Equal(0.95f, button.transform.localScale.x, 3);
        Engine.Release(Vector3.zero);
        Engine.Step();
        Assert.Equal(1f, button.transform.localScale.x, 3);
    }
}
