using System.Windows.Controls;

namespace DraraLix.Common.Controls
{
    /// <summary>
    /// A state button of the shell's top bar (system, communication, database): the shell sets its
    /// Foreground from the state brush and its FontSize from the warnings count.
    /// </summary>
    public class StateButton : Button
    {
    }
}
