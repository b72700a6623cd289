/*
 * Holds the widget and two labels of one fading credits entry, which the credits renderer fills,
 * positions and fades.
 */
using UnityEngine; using System.Collections;

namespace AlvaLor
{
    public class SimpleEntry : MonoBehaviour 
    {
        public EntryType entryType;
        public UIWidget entryContainer;
        public UILabel titleLabel;
        public UILabel contentLabel;
    }
}
