using System.ComponentModel;
using MyControls;
using Xunit;

public class UserControl6Tests
{
    // The designer writes a property only when it differs from its DefaultValue; a value it skips
    // comes back from the field's initial value.
    [Fact]
    public void PictureNameIsWrittenByTheDesignerOnlyWhenItDiffersFromANewControls()
    {
        UserControl6 c = new UserControl6();
        PropertyDescriptor p = TypeDescriptor.GetProperties(c)["Picture_Name"];
        Assert.False(p.ShouldSerializeValue(c));
        c.Picture_Name = "IMAGE=IO";
        Assert.True(p.ShouldSerializeValue(c));
    }
}
