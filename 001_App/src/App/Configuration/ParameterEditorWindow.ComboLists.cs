/*
 * Fills the choice lists of the parameter editor's combo boxes and builds the list of selectable
 * objects. PopulateComboBoxes passes most lists to hostWindow.FillComboBox as dictionaries built
 * by CommonParam, and builds the rest by hand as ComboBoxItems whose Content is the shown text and
 * whose Tag is the stored value. FillObjectList rebuilds ChoiceBox599 from the objects in Tree,
 * giving each item a ListItemModel tag with a sort order, and sets whether ActionButton606 is
 * visible. Both methods read Tree and hostWindow, and Tree must be set before they run, because
 * its ConstParam and object list are dereferenced.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using CommonCore;

namespace App.Configuration
{
    public sealed partial class ParameterEditorWindow : Window
    {
        /// <summary>
        /// Each hand-built list starts with Items.Clear(), so calling this again replaces those
        /// items instead of appending duplicates. In these lists a selected item's Tag, not its
        /// position or text, carries the value.
        /// </summary>
        private void PopulateComboBoxes() {
            hostWindow.FillComboBox(ChoiceBox241, CommonParam.Dict_Zobrazeni_Hodnoty(CommonParam.TxtPoleCislaPred_hodnoty,
                CommonParam.TxtPoleCislaPred_zobrazeni()));
            hostWindow.FillComboBox(ChoiceBox235, CommonParam.Dict_Zobrazeni_Hodnoty(CommonParam.TxtPoleObjemyVystup_hodnoty,
                CommonParam.TxtPoleObjemyVystup_zobrazeni(Tree)));
            hostWindow.FillComboBox(ChoiceBox272, CommonParam.Dict_Zobrazeni(CommonParam.TxtPoleTypyNorem_zobrazeni(), false));
            hostWindow.FillComboBox(ChoiceBox427, CommonParam.Dict_Zobrazeni(CommonParam.TxtPoleKompres_zobrazeni(), false));
            hostWindow.FillComboBox(BytePolynomialCombo, CommonParam.Dict_Zobrazeni_Hodnoty(CommonParam.TxtPolebaseVolume_NumberOfDigit_hodnoty,
                CommonParam.TxtPolebaseVolume_NumberOfDigit_zobrazeni()));
            hostWindow.FillComboBox(ChoiceBox462, CommonParam.Dict_Zobrazeni_Hodnoty(CommonParam.TxtPolebaseVolume_NumberOfDigit_hodnoty,
                CommonParam.TxtPolebaseVolume_NumberOfDigit_zobrazeni()));

            hostWindow.FillComboBox(ChoiceBox512, CommonParam.Dict_OD_DO(0, 24));

            ChoiceBox524.Items.Clear();

            // Tag 0 shows a resource text and tags 1 to 24 show the numbers 0 to 23, so the shown
            // number is the tag minus one; for example, tag 5 shows 4.
            ChoiceBox524.Items.Add(new System.Windows.Controls.ComboBoxItem() { Content = CommonCore.Properties.Resources.sPlynHodina, Tag = 0 });

            for (var k = 1; k < 25; k++)
            {
                ChoiceBox524.Items.Add(new System.Windows.Controls.ComboBoxItem() { Content = k - 1, Tag = k });
            }

            hostWindow.FillComboBox(ChoiceBox523, CommonParam.Dict_OD_DO(0, 60));

            BaudRateCombo.Items.Clear();

            // The loop starts at 1, so entry 0 of Rychlosti gets no item, and each Tag equals the
            // array index of the rate it shows; for example, q = 3 shows Rychlosti[3] with Tag 3.
            // ChoiceBox885 below is built the same way.
            for (var q = 1; q < Telves.Comms.Core.Constants.Rychlosti.Length; q++)
            {
                BaudRateCombo.Items.Add(new System.Windows.Controls.ComboBoxItem() { Content = Telves.Comms.Core.Constants.Rychlosti[q], Tag = q });
            }

            ChoiceBox885.Items.Clear();

            for (var i = 1; i < Telves.Comms.Core.Constants.Rychlosti.Length; i++)
            {
                ChoiceBox885.Items.Add(new System.Windows.Controls.ComboBoxItem() { Content = Telves.Comms.Core.Constants.Rychlosti[i], Tag = i });
            }

            ChoiceBox886.Items.Clear();

            // The two tags are the PROTOCOLS enum values cast to int, not positions, so a selected
            // item maps straight back to a protocol.
            ChoiceBox886.Items.Add(new System.Windows.Controls.ComboBoxItem() { Content = CommonParam.dejNazevPelmelioProtokol(hostWindow.OemVersion), Tag = (int)Telves.Comms.Core.Enums.PROTOCOLS.PELMELIO_PROTOCOL });
            ChoiceBox886.Items.Add(new System.Windows.Controls.ComboBoxItem() { Content = Telves.Comms.Core.ResourceString.GetString(ResourceStrings.jj(-103229161)), Tag = (int)Telves.Comms.Core.Enums.PROTOCOLS.MODBUS_RTU });

            hostWindow.FillComboBox(ChoiceBox595, CommonParam.Dict_Protocol(Tree, CommonParam.dejNazevPelmelioProtokol(hostWindow.OemVersion)));
            hostWindow.FillComboBox(ActiveLevelCombo, CommonParam.Dict_Zobrazeni(CommonParam.TxtPoleAktivniUroven_zobrazeni(), false));
            hostWindow.FillComboBox(ChoiceBox609, CommonParam.Dict_TypModemu(Tree));
            hostWindow.FillComboBox(ChoiceBox237, CommonParam.Dict_Zobrazeni(CommonParam.TxtPoleCitacFiltr_zobrazeni, false));
            hostWindow.FillComboBox(AuthModeCombo, CommonParam.Dict_Zobrazeni(Telves.Comms.Core.Constants.TxtPoleModAutentizace, true));
            hostWindow.FillComboBox(ChoiceBox243, CommonParam.Dict_OD_DO(0, 10));
            hostWindow.FillComboBox(ActiveStateCombo, CommonParam.Dict_OD_DO(0, 2));

            // Both boxes are cleared here, so their items come only from the FillUnitCombo calls
            // that follow.
            BaseDigitCombo.Items.Clear();
            ChoiceBox230.Items.Clear();

            FillUnitCombo(BaseDigitCombo);
            FillUnitCombo(ChoiceBox230);

            hostWindow.FillComboBox(CalorificConditionCombo, CommonParam.Dict_Zobrazeni(Telves.Comms.Core.Constants.TxtPrepocetHustoty, true));
            hostWindow.FillComboBox(CalorificConversionCombo, CommonParam.Dict_Zobrazeni(Telves.Comms.Core.Constants.TxtPrepocetSpalnehoTepla, false));
            hostWindow.FillComboBox(ChoiceBox520, CommonParam.Dict_OD_DO(0, 32));
            hostWindow.FillComboBox(ChoiceBox525, CommonParam.Dict_OD_DO(0, 32));
            hostWindow.FillComboBox(ChoiceBox521, CommonParam.Dict_OD_DO(0, 13));
            hostWindow.FillComboBox(ChoiceBox526, CommonParam.Dict_OD_DO(0, 13));
            hostWindow.FillComboBox(ChoiceBox752, CommonParam.Dict_OD_DO(0, 32));
            hostWindow.FillComboBox(ChoiceBox754, CommonParam.Dict_OD_DO(0, 60));
            hostWindow.FillComboBox(ChoiceBox753, CommonParam.Dict_OD_DO(0, 24));
            hostWindow.FillComboBox(BillingPeriodCombo, CommonParam.Dict_Zobrazeni(Telves.Comms.Core.Constants.TxtPolePeriodaFakturacnihoArchivu, true));

            ChoiceBox528.Items.Clear();

            for (var k = 0; k < Telves.Comms.Core.Constants.TxtPoleCTR_TypeDateTime.Length; k++)
            {
                var item = new ComboBoxItem() { Content = Telves.Comms.Core.ResourceString.GetString(Telves.Comms.Core.Constants.TxtPoleCTR_TypeDateTime[k]), Tag = k };

                // Indices 5, 6, 8 and 9 are still added but collapsed, which hides them from the
                // drop-down while keeping each remaining Tag equal to its index in
                // TxtPoleCTR_TypeDateTime.
                if (Telves.Comms.Core.Enums.In(k, 5, 6, 8, 9)) item.Visibility = Visibility.Collapsed;

                ChoiceBox528.Items.Add(item);
            }

            ChoiceBox527.Items.Clear();

            // Tag 0 shows a resource text; tags 1 to 25 show q + 2009, so tag 1 shows 2010 and tag
            // 25 shows 2034.
            ChoiceBox527.Items.Add(new System.Windows.Controls.ComboBoxItem() { Content = CommonCore.Properties.Resources.sNeaktivni, Tag = 0 });

            for (var q = 1; q < 26; q++)
            {
                ChoiceBox527.Items.Add(new System.Windows.Controls.ComboBoxItem() { Content = q + 2009, Tag = q });
            }

            hostWindow.FillComboBox(ChoiceBox508, CommonParam.Dict_Zobrazeni(Telves.Comms.Core.Constants.TxtPoleDST, true));
            hostWindow.FillComboBox(ChoiceBox511, CommonParam.Dict_Zobrazeni(Telves.Comms.Core.Constants.TxtDateFormat, false));
            hostWindow.FillComboBox(ChoiceBox692, CommonParam.Dict_ZobrazeniEnum(CommonParam.TxtPoleTypOknaHodiny_hodnoty, Telves.Comms.Core.Constants.TxtPoleTypOkna, true));
            hostWindow.FillComboBox(ChoiceBox694, CommonParam.Dict_TxtPoleTypMapyVolaniModem(CommonParam.TxtPoleTypMapyVolaniModem()));
            hostWindow.FillComboBox(ChoiceBox485, CommonParam.Dict_Varianta(Telves.Comms.Core.Constants.TxtREGIONPOUZITI));

            ChannelCombo.Items.Clear();

            // A ushort counter from 0 to 254 gives 255 items, each showing a number one higher
            // than its Tag, from 1 (Tag 0) up to 255 (Tag 254).
            for (ushort q = 0; q < 255; q++)
            {
                ChannelCombo.Items.Add(new System.Windows.Controls.ComboBoxItem() { Content = q + 1, Tag = q });
            }

            hostWindow.FillComboBox(ChoiceBox487, CommonParam.Dict_Jazyk((int)Tree.ConstParam.SadaJazyku));
            hostWindow.FillComboBox(ChoiceBox656, CommonParam.Dict_Zobrazeni(Telves.Comms.Core.Constants.TxtPolePeriodaPosilaniRegistrDiagn, true));

            ChoiceBox536.Items.Clear();

            // Tag 0 shows a resource text, followed by 60 to 255 with Tag equal to the shown
            // number, so the values 1 to 59 have no item.
            ChoiceBox536.Items.Add(new System.Windows.Controls.ComboBoxItem() { Content = CommonCore.Properties.Resources.sNikdy, Tag = 0 });

            for (var k = 60; k < 256; k++)
            {
                ChoiceBox536.Items.Add(new System.Windows.Controls.ComboBoxItem() { Content = k, Tag = k });
            }

            ChoiceBox534.Items.Clear();

            // Tag 0 is shown as 360, and tags 1 to 255 show their own number.
            ChoiceBox534.Items.Add(new System.Windows.Controls.ComboBoxItem() { Content = 360, Tag = 0 });

            for (var k = 1; k < 256; k++)
            {
                ChoiceBox534.Items.Add(new System.Windows.Controls.ComboBoxItem() { Content = k, Tag = k });
            }

            hostWindow.FillComboBox(ChoiceBox538, CommonParam.Dict_Zobrazeni(Telves.Comms.Core.Constants.TxtPoleVyznamPrepinace, true));
            hostWindow.FillComboBox(ChoiceBox737, CommonParam.Dict_Zobrazeni(ViewModes.kaz, false));
            hostWindow.FillComboBox(ChoiceBox776, CommonParam.Dict_Zobrazeni(CommonParam.TxtPoleModCas(), false));

            ChoiceBox374.Items.Clear();

            // Items 0 to 253 carry their own number as Tag; item 0 is collapsed, so it can't be
            // picked from the drop-down but keeps every later item at the position that matches
            // its Tag. ChoiceBox875 below is built the same way.
            for (var k = 0; k < 254; k++)
            {
                var item = new ComboBoxItem() { Content = k, Tag = k };

                if (k == 0) item.Visibility = Visibility.Collapsed;

                ChoiceBox374.Items.Add(item);
            }

            ChoiceBox875.Items.Clear();

            for (var k = 0; k < 254; k++)
            {
                var item = new ComboBoxItem() { Content = k, Tag = k };

                if (k == 0) item.Visibility = Visibility.Collapsed;

                ChoiceBox875.Items.Add(item);
            }

            ChoiceBox877.Items.Clear();

            // Two items show 1 and 2 with tags 0 and 1; TariffCombo below follows the same pattern
            // with four items showing 1 to 4 and tags 0 to 3.
            for (var k = 0; k < 2; k++)
            {
                ChoiceBox877.Items.Add(new System.Windows.Controls.ComboBoxItem() { Content = k + 1, Tag = k });
            }

            hostWindow.FillComboBox(ChoiceBox878, CommonParam.Dict_Zobrazeni(CommonParam.TxtPoleParita(), false));

            TariffCombo.Items.Clear();

            for (var k = 0; k < 4; k++)
            {
                TariffCombo.Items.Add(new System.Windows.Controls.ComboBoxItem() { Content = k + 1, Tag = k });
            }
            hostWindow.FillComboBox(ChoiceBox266, CommonParam.Dict_Zobrazeni(Telves.Comms.Core.Constants.TxtPoleTypPlynomeru, true));
            hostWindow.FillComboBox(ChoiceBox270, CommonParam.Dict_Zobrazeni(Telves.Comms.Core.Constants.TxtPoleNastaveniModCitacNahr, true));
            hostWindow.FillComboBox(ChoiceBox808, CommonParam.Dict_Zobrazeni(Telves.Comms.Core.Constants.TxtPoleDSFG_Rezim, true));
            hostWindow.FillComboBox(ChoiceBox810, CommonParam.Dict_Zobrazeni(Telves.Comms.Core.Constants.TxtPoleDSFG_TypPodpisu, true));

            ChoiceBox881.Items.Clear();

            for (var k = 0; k < Telves.Comms.Core.Constants.TxtPoleOptionPristrojModbus.Length; k++)
            {
                // Entry 0 shows a resource text instead of TxtPoleOptionPristrojModbus[0]; every
                // other entry shows its array text with Tag equal to its index.
                var item = new ComboBoxItem() { Content = (k == 0 ? CommonCore.Properties.Resources.sVychoziPristroj : Telves.Comms.Core.Constants.TxtPoleOptionPristrojModbus[k]), Tag = k };
                ChoiceBox881.Items.Add(item);
            }

            ChoiceBox887.Items.Clear();

            for (var k = 0; k < 51; k++)
            {
                // Tag 0 shows a resource text, and tags 1 to 50 show 800 + k, so they run from 801
                // to 850. The int branch is cast to object because the two branches of the
                // conditional would otherwise have no common type.
                var item = new ComboBoxItem() { Content = (k == 0 ? CommonCore.Properties.Resources.sNeni : (object)(800 + k)), Tag = k };
                ChoiceBox887.Items.Add(item);
            }

            hostWindow.FillComboBox(ChoiceBox856, CommonParam.Dict_Zobrazeni(CommonParam.TxtPoleCasovacMod(), false));
            hostWindow.FillComboBox(ChoiceBox857, CommonParam.Dict_Zobrazeni(CommonParam.TxtPoleCasovacSmer(), false));
            hostWindow.FillComboBox(ChoiceBox858, CommonParam.Dict_Zobrazeni(CommonParam.TxtPoleCasovac_Citani_i_Nulovani(), false));
            hostWindow.FillComboBox(ChoiceBox861, CommonParam.Dict_Zobrazeni(CommonParam.TxtPoleCasovac_Citani_i_Nulovani(), false));
            hostWindow.FillComboBox(ChoiceBox864, CommonParam.Dict_Zobrazeni(CommonParam.TxtPoleCasovacCinnost(), false));

            ChoiceBox824.Items.Clear();

            for (var k = 0; k < Telves.Comms.Core.Constants.TxtPoleTypModemuMapaVolani.Length; k++)
            {
                var item = new ComboBoxItem() { Content = Telves.Comms.Core.ResourceString.GetString(Telves.Comms.Core.Constants.TxtPoleTypModemuMapaVolani[k]), Tag = k };

                // Every entry is listed with Tag equal to its index, but only indices 2 and 5 stay
                // enabled; the others are shown but can't be chosen.
                if (!Telves.Comms.Core.Enums.In(k, 2, 5))
                    item.IsEnabled = false;

                ChoiceBox824.Items.Add(item);
            }
        }

        /// <summary>
        /// Rebuilds ChoiceBox599 from scratch. It always adds the empty entry, adds the objects
        /// only when withObjects is true, and adds the settings entry when the condition below
        /// holds. The orders given to the tags are 0 for the empty entry, the object's Cislo + 1
        /// for each object, and 3 for the settings entry.
        /// </summary>
        private void FillObjectList(bool withObjects, int settingsVariant)
        {
            ChoiceBox599.Items.Clear();

            var emptyTag = new ListItemModel();
            emptyTag.Tag = null;
            emptyTag.SetOrder(0);

            var itemEmpty = new ComboBoxItem() { Content = CommonCore.Properties.Resources.sNeni, Tag = emptyTag };

            ChoiceBox599.Items.Add(itemEmpty);

            if (withObjects)
            {
                // Only the objects accepted by FilterCache.Default.IsTypeOneFortyOne are listed,
                // in ascending Cislo order; ToList fixes the sequence so that Count below counts
                // the same items the loop added.
                var objects = Tree.ListOfVeliciny(FilterCache.Default.IsTypeOneFortyOne).
                        OrderBy(dx => dx.Cislo).ToList();

                foreach (Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA obj in objects)
                {
                    var objectTag = new ListItemModel();
                    objectTag.Tag = obj;
                    // The order is shifted by one so that an object with Cislo 0 gets order 1 and
                    // doesn't share order 0 with the empty entry.
                    objectTag.SetOrder(obj.Cislo + 1);

                    var item = new ComboBoxItem() { Content = obj.Oznaceni, Tag = objectTag };
                    ChoiceBox599.Items.Add(item);
                }

                // With zero or one object: if IsTypeD holds and one object exists, the button is
                // collapsed. Otherwise it is made visible unless the access level is
                // RESET_NASTAVENI, in which case its visibility is left unchanged. With two or
                // more objects it is always collapsed. When withObjects is false, the button is
                // not touched.
                if (objects.Count == 0 || objects.Count == 1)
                {
                    if (hostWindow.IsTypeD(Tree) && objects.Count > 0)
                        ActionButton606.Visibility = Visibility.Collapsed;
                    else if (hostWindow.CurrentAccess != ViewModes.AccessLevel.RESET_NASTAVENI)
                        ActionButton606.Visibility = Visibility.Visible;
                }
                else
                    ActionButton606.Visibility = Visibility.Collapsed;
            }

            // The && binds tighter than the ||, so this reads (IsTypeA && settingsVariant == 0) ||
            // settingsVariant == 1. Variant 1 adds the entry whatever the type, variant 0 adds it
            // only when IsTypeA holds, and any other variant never adds it.
            if (hostWindow.IsTypeA(Tree) && settingsVariant == 0 || settingsVariant == 1)
            {
                var settingsTag = new ListItemModel();
                settingsTag.Tag = null;
                settingsTag.SetOrder(3);

                // The entry's text depends on the variant, while its tag has no object and a fixed
                // order of 3.
                var itemSettings = new ComboBoxItem() { Content = settingsVariant == 0 ? ResourceStrings.jj(-103229059) : ResourceStrings.jj(-103229108), Tag = settingsTag };
                ChoiceBox599.Items.Add(itemSettings);
            }
        }
    }
}
