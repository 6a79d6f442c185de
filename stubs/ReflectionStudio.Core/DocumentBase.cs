// Stand-in for the report program's WPF framework: the base of a document that the host window loads.
using System;
using System.Collections.Generic;
using System.Windows.Controls;

namespace ReflectionStudio.Components.UserControls
{
    public class DocumentBase : UserControl
    {
        public virtual void SetUp(Dictionary<string, Object> dicParamater)
        {
        }
    }
}
