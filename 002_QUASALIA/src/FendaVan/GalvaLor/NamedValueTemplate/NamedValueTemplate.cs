using Forks.Utils;
using FendaVan.WPFFrameworks;

namespace FendaVan.GalvaLor.NamedValueTemplate
{
    /// <summary>
    /// 单据状态
    /// </summary>
    public sealed class 单据状态_GalvaLor
    {
    }
}
