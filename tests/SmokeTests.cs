using Xunit;

public class SmokeTests
{
    [Fact]
    public void Vec3DPrintsCoordinates() => Assert.Equal("1,2,3", new Ignytion.Math.Core.Vec3D(1, 2, 3).ToString());
}
