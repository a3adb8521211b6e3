using Xunit;

public class CameraTests
{
    [Fact]
    public void ClampAngle_WrapsOneTurnThenClamps()
    {
        Assert.Equal(10f, MouseOrbitImproved.ClampAngle(370, 0, 80));
        Assert.Equal(-10f, MouseOrbitImproved.ClampAngle(-370, -20, 80));
        Assert.Equal(80f, MouseOrbitImproved.ClampAngle(100, 0, 80));
    }
}
