/*
 * Win32 TVITEM mask bits that mark the hItem and state members as valid.
 */
using System.Windows.Forms;

namespace ALBEZO.Controls
{
  internal enum MaskFlag
  {
    TVIF_HANDLE = 0x0010,
    TVIF_STATE = 0x0008,
  }
}
