/*
 * Holds the contact details typed into an activation request form, checks them, and turns them
 * into a request object and a summary text. Each property setter passes its backing field, the new
 * value and its own name to SetProperty2. The constructor sets default country and application
 * values, then registers the required-field and email rules. CreateFreeFullHdRequestForm copies
 * the values out into a request, while GetDisplayText and DisplayText render the same values for
 * review.
 */
using System;
using System.Linq;
using Garvanex.Infrastructure;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Validation;
using activation;

namespace Garvanex.Wizards.ActivationWizard
{
    public class RequestFormViewModel : ChangeableViewModel
    {
        private string _firstname;
        private string _lastName;
        private string _email;
        private string _phone;
        private int _country;
        private string _city;
        private int _fieldOfApplication;
        private string _company;
        private bool _subscribeToNewsletter;

        public string Firstname
        {
            get => _firstname;
            set => SetProperty2(ref _firstname, value, nameof(Firstname));
        }

        public string LastName
        {
            get => _lastName;
            set => SetProperty2(ref _lastName, value, nameof(LastName));
        } 

        public string Email
        {
            get => _email;
            set => SetProperty2(ref _email, value, nameof(Email));
        }

        public string Phone
        {
            get => _phone;
            set => SetProperty2(ref _phone, value, nameof(Phone));
        }

        public int Country
        {
            get => _country;
            set => SetProperty2(ref _country, value, nameof(Country));
        }

        public string City
        {
            get => _city; 
            set => SetProperty2(ref _city, value, nameof(City));
        }

        public int FieldOfApplication
        {
            get => _fieldOfApplication;
            set => SetProperty2(ref _fieldOfApplication, value, nameof(FieldOfApplication));
        }

        public string Company
        {
            get => _company;
            set => SetProperty2(ref _company, value, nameof(Company));
        } 

        public bool SubscribeToNewsletter
        {
            get => _subscribeToNewsletter;
            set => SetProperty2(ref _subscribeToNewsletter, value, nameof(SubscribeToNewsletter));
        } 

        /// <summary>
        /// Defaults are written straight to the backing fields, not through SetProperty2, before
        /// any rule is added. GetDisplayText later looks up Country 228 by Id and uses 7 as the
        /// index for FieldOfApplication, so both values must match entries in those lists.
        /// </summary>
        public RequestFormViewModel()
        {
            _country = 228;
            _fieldOfApplication = 7;

            AddValidationRule(() => Firstname, () => this, x => !string.IsNullOrWhiteSpace(x.Firstname), x=>Properties.Resources.RequestFormViewModel_ValidationRule_Firstname_Empty);
            AddValidationRule(() => LastName, () => this, x => !string.IsNullOrWhiteSpace(x.LastName), x => Properties.Resources.RequestFormViewModel_ValidationRule_LastName_Empty);
            AddValidationRule(() => Email, () => this, x => !string.IsNullOrWhiteSpace(x.Email), x => Properties.Resources.RequestFormViewModel_ValidationRule_Email_Empty);
            // Email carries two rules, one for a blank value and this one for format, and each has
            // its own message.
            AddValidationRule(() => Email, () => this, x => x.Email.IsValidEmail(), x => Properties.Resources.RequestFormViewModel_ValidationRule_Email_IsInvalid);
        }

        /// <summary>
        /// Copies the current values as they stand, without consulting the validation rules;
        /// Company is written to the request's Name field.
        /// </summary>
        public FreeFullHdRequestForm CreateFreeFullHdRequestForm()
        {
            return new FreeFullHdRequestForm
            {
                FirstName = Firstname,
                LastName = LastName,
                Email = Email,
                Phone = Phone,
                Country = Country,
                City = City,
                FieldOfApplication = FieldOfApplication,
                Name = Company,
                SubscribeToNewsletter = SubscribeToNewsletter

            };
        }

        /// <summary>
        /// The name line puts the last name first, and country and city are joined by a bare comma:
        /// LastName B and Firstname A give "Name: B A". First throws InvalidOperationException when
        /// no country has an Id equal to Country.
        /// </summary>
        public string GetDisplayText()
        {
            return string.Join(Environment.NewLine, new string[]
            {
                $"Name: {LastName} {Firstname}",
                $"Email address: {Email}",
                $"Phone: {Phone}",
                $"Country, City: {Countries.GetCountries().First(x => x.Id == Country).Name},{City}",
                $"Application: {Applications.GetApplications()[FieldOfApplication]}"
            });
        }

        /// <summary>
        /// Rebuilt on every read, because no field caches the text.
        /// </summary>
        public string DisplayText => GetDisplayText();
    }
}
