/*
 * Settable on/off flag and colour for chroma keying.
 */
using UnityEngine;

namespace CalsaLio.Development.API.Models
{
    public interface IChromakeyModel
    {
        bool IsEnabled { set; get; }
        Color Color { set; get; }
    }
}
