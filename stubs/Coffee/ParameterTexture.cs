// Stand-in for UIEffect's Coffee.UIExtensions.ParameterTexture: the texture in which UI effects keep their
// per-instance parameters. The project's code only names the type (IParameterTexture.ptex).
namespace Coffee.UIExtensions
{
    public class ParameterTexture
    {
    }
}
