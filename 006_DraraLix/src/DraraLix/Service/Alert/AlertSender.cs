namespace DraraLix.Service.Alert
{
}
