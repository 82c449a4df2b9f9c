/*
 * xUnit tests reading a property's attribute metadata, calling plugin entry points through
 * unmanaged memory, and checking that an exported method completes without throwing.
 */
using System.Reflection;
using System.Runtime.InteropServices;
using csharp_plugin;
using dllexport_issue;
using dllexport_issue.dep;
using ImportApp;
using Xunit;

public class Tests
{
    [Fact]
    public void SomePropIsMarked()
    {
        var p = typeof(ExportedFunctions).GetProperty("SomeProp").GetCustomAttribute<ParameterAttribute>();
        Assert.Equal(0, p.Index);
        Assert.Equal(TestEnum.EnumValue, p.TestEnum);
    }

    [Fact]
    public void PluginEntryPoints()
    {
        Assert.Equal("Hello, world", Marshal.PtrToStringAnsi(Main.Hello("world")));
        var rgb = new int[3];
        Marshal.Copy(Main.NewRGBInstance(1, 2, 3), rgb, 0, 3);
        Assert.Equal(new[] { 1, 2, 3 }, rgb);

        // Sixteen bytes hold four 32-bit ints; only the first three are counted.
        var mem = Marshal.AllocHGlobal(16);
        Marshal.Copy(new[] { 2, 3, 4, -1 }, 0, mem, 4);
        // The product of the first three values is 2*3*4 = 24; a zero count gives the empty
        // product, 1.
        Assert.Equal(24, Main.Multiply(3, mem));
        Assert.Equal(1, Main.Multiply(0, mem));
        Main.FillBuffer(3, mem);
        var filled = new int[4];
        Marshal.Copy(mem, filled, 0, 4);
        Marshal.FreeHGlobal(mem);
        Assert.All(filled[..3], v => Assert.True(v >= 0));
        // The fourth slot keeps -1, showing FillBuffer writes only the counted elements.
        Assert.Equal(-1, filled[3]);
    }

    [Fact]
    public void ExportMethodRunsExecute() => ImportClass.ExportMethod();
}
