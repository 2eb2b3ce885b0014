// Own code: a compare-tool user control in the tool's style.
namespace DorleRia.General.UI
{
    public class UserControlBaseSC : UserControlStyled
    {
    }
}
