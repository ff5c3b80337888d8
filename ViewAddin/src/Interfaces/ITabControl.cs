/*
 * Lets a menu add, delete or rename tab pages on its owning view.
 */
using System;

namespace ViewAddin.Interfaces
{
    public interface ITabControl
    {
        void addTabPage(String tabName);
        void delTabPage();
        void reNameTabPage(String tabName);
    }
}
