/*
 * Builds a wizard step caption by putting the step number and step name into a resource format
 * string as its arguments 0 and 1.
 */
namespace Garvanex.Wizards.ServerSetupWizard
{
    public static class ServerSetupWizardStepViewHelper
    {
        public static string GetStepCaption(int stepNumber, string stepName)
        {
            return string.Format(Garvanex.Wizards.Properties.Resources.ServerSetupWizardStepViewHelper_StepCaption_Format, stepNumber, stepName);
        }        
    }
}
