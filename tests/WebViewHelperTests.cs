/*
 * Checks two web-view helpers through xUnit facts: a message string splits into a path and
 * percent-decoded arguments, and edge insets compare by their four values.
 */
using Xunit;

public class WebViewHelperTests
{
    [Fact]
    public void AMessageSplitsIntoItsPathAndUnescapedArguments()
    {
        // The second "id" wins and the bare "flag" with no "=" is not kept, so only two arguments
        // remain.
        var message = new UniWebViewMessage("close?id=3&x=a%20b&flag&id=4");

        Assert.Equal("close", message.path);
        Assert.Equal(2, message.args.Count);
        Assert.Equal("4", message.args["id"]);
        Assert.Equal("a b", message.args["x"]);

        var plain = new UniWebViewMessage("reload");
        Assert.Equal("reload", plain.path);
        Assert.Empty(plain.args);
    }

    [Fact]
    public void InsetsCompareByValueAndEqualOnesHashAlike()
    {
        var insets = new UniWebViewEdgeInsets(1, 2, 3, 4);
        var same = new UniWebViewEdgeInsets(1, 2, 3, 4);
        var other = new UniWebViewEdgeInsets(4, 3, 2, 1);

        Assert.True(insets == same);
        Assert.False(insets != same);
        Assert.Equal(insets.GetHashCode(), same.GetHashCode());
        Assert.True(insets != other);
        Assert.False(insets.Equals(other));
        // Comparing against null or against another type must yield inequality rather than throw.
        Assert.True(insets != null);
        Assert.False(insets.Equals("1,2,3,4"));
    }
}
