/*
 * Translates English interface strings into Spanish, Nynorsk or Bokmål by looking them up in three
 * static dictionaries, one per language, each keyed by the English text. translate asks
 * Utility.GetLanguageCode for the current code on every call, and getLanguagePack turns "es", "nn"
 * or "nb" into the matching dictionary. Any other code yields no dictionary, so the English text
 * comes back untouched. A dictionary that lacks the key also returns the input unchanged, so a
 * missing translation shows English and raises no error. Nothing in the class writes the
 * dictionaries after static initialization, and TestTranslation runs a long fixed list of lookups
 * and discards every result.
 */
using System;
using System.Collections.Generic;

namespace elbeNia
{
    /// <summary>
    /// Holds only static fields and static methods, reached through the type name as the
    /// T.translate calls below show. No instance data exists, so constructing a T would add nothing
    /// to what translate returns.
    /// </summary>
    public class T
    {

        /// <summary>
        /// Spanish pack, returned for the code "es". StringComparer.OrdinalIgnoreCase makes lookups
        /// ignore letter case and nothing else: "ok", "OK" and "Ok" all reach the "Ok" entry and
        /// yield "Vale", while an extra space, a missing space or a dropped final period makes a
        /// different key. The collection initializer calls Add for each pair, so two keys that are
        /// equal under this comparer, even if they differ in case, make static initialization
        /// throw, and from then on every use of T fails with TypeInitializationException.
        /// </summary>
        static Dictionary<string,string> Spanish = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
			{"Session Options","Ajustes de sesión"},
			{"Return","Volver"},
			{"Cancel","Cancelar"},
			{"Confirm","Confirmar"},
			{"Confirm Charge","Validar carga"},
			{"Continue","Siguiente"},
			{"Back","Atrás"},
			{"Yes","Sí"},
			{"No","No"},
			{"Ok","Vale"},
			{"Find on Map","Buscar en mapa"},
			{"Sign Up","Registrarse"},
			{"Sign In","Iniciar sesión"},
			{"Register","Registrarse"},
			{"Charge Options","Ajustes de carga"},
			{"Add New","Añadir nuevo"},
			{"Accept","Aceptar"},
			{"Decline","Rechazar"},
			{"Update","Actualizar"},
			{"Waiting {0}","Por favor, espere {0}…"},
			{"Available","Disponible"},
			{"Ready","Listo"},
			{"In Use","En uso"},
			{"Offline","Desconectado"},
			{"Retrieving Status","Obteniendo estado"},
			{"Charging","Cargando"},
			{"Paused","En pausa"},
			{"Last Updated","Última actualización"},
			{"Start Time","Hora de inicio"},
			{"Status","Estado"},
			{"Power Used","Potencia consumida"},
			{"Estimated Cost","Precio estimado"},
			{"Unplug the car to automatically end the session","Desenchufe para terminar automáticamente la sesión"},
			{"Loading charge history, please wait","Obteniendo historial de cargas, espere, por favor…"},
			{"Total","Total"},
			{"Location","Ubicación"},
			{ "Power (kWh)","Potencia(kWh)"},
			{"Cost","Precio"},
			{"Just Charge","Sólo cargar"},
			{"Charge for","Cargar durante"},
			{"Hours","Horas"},
			{"Limit Cost","Importe máximo"},
			{ "Limit Time","Duración máxima"},
			{ "Limit Power","Potencia de límite"},
			{"Charge by Time","Carga ilimitada"},
			{ "You will be charged {0} per {1} minutes until disconnection","Se cobrará {0} por {1} minutos hasta desconexión"},
			{"Price per {0} minute interval: {1}","Precio por intervalo de {0} minutos: {1}"},
			{ "No Option Selected","No se ha seleccionado ninguna opción"},
			{ "No time limit specified","No se ha determinado ninguna duración límite"},
			{"Charge for {0} hours ({1} total)","Cargar durante {0} horas (total de {1})"},
			{ "No power limit specified","No se ha determinado ninguna potencia límite"},
			{"Charge for {0} kWh ({1} total)","Cargar {0} kWh (total de {1})"},
			{ "No cost specified","No se ha determinado ningún precio límite"},
			{ "Invalid Time","Duración no válida"},
			{"Please select a valid charge duration.","Por favor, elija una duración válida"},
			{ "Invalid Cost","Precio no válido"},
			{"Please select a valid charge cost.","Por favor, elija un precio válido"},
			{ "Invalid Power Limit","Potencia límite no válida"},
			{"Please enter a valid power limit (in kWh).","Por favor, elija un límite válido (kWh)"},
			{ "Charge Type","Tipo de carga"},
			{ "Total Cost","Precio total"},
			{"Total Power","Potencia consumida en total"},
			{ "By confirming you acknowledge that you will be charged for the cost of using this session","Si confirma, usted acepta que se cobre el precio de la sesión"},
			{ "By confirming you acknowledge that you wish to begin this session","Si confirma, usted acepta el inicio de esta sesión"},
			{"Select EO Charger","Elija cargador EO"},
			{"Position the QR code in the window below to scan","Escanee el código QR"},
			{"Or","O"},
			{"No Charger Connected","Ningún cargador conectado"},
			{"Please ensure you are plugged in to the selected charge point and try again","Por favor, garantize que está enchufado al punto de carga seleccionado y vuelva a intentarlo"},
			{"Charge Point In Use","Punto de carga en uso"},
			{"The selected charge point has been confirmed by another user","El punto de carga seleccionado ha sido confirmado por otro usuario"},
			{"The selected charge point is already in use","El punto de carga seleccionado ya está en uso"},
			{"Charge Point Offline","Punto de carga desconectado"},
			{ "This charge point is currently offline. If your car is connected, please check this app later and confirm charge when it is back online. Your charge session will be free until this point.","Este punto de carga está actualmente desconectado.Si su véhiculo está conectado, por favor, compruebe más tarde y confirme su carga en cuanto esté de nuevo en línea. Mientras tanto, no se cobrará su sesión."},
			{"Invalid Code","Código no válido"},
			{"The scanned QR code is not a supported charging point.","El código QR escaneado no es un punto de carga admitido."},
			{"Currently Offline","Actualmente desconectado"},
			{"Would you like to save the scanned QR Code?","¿Desea guardar el código QR escaneado?"},
			{"Driver Email","Correo electrónico del conductor"},
			{"Password","Contraseña"},
			{"Reset Password","Restablecer contraseña"},
			{"Signing in...","Iniciando sesión…"},
			{"Error signing in - please verify your email","Error en el inicio de sesión - por favor, compruebe su correo electrónico"},
			{"Error signing in - unable to reach login server","Error en el inicio de sesión - no logramos conectar con servidor de acceso"},
			{"Error signing in - unknown username and password combination","Error en el inicio de sesión - usuario y contraseña no reconocidos"},
			{"Error signing in - please enter your username and password","Error en el inicio de sesión - por favor, introduzca su usuario y contraseña"},
			{"Invalid Username","Usuario no válido"},
			{"Please enter the email address associated with your account before resetting your password.","Por favor, introduzca la dirección de correo electrónico asociada a su cuenta antes de restablecer su contraseña."},
			{"Would you like to request a password reset email to the address {0}?","¿Desea solicitar un correo electrónico para restablecer su contraseña a {0}?"},
			{ "Password Reset","Contraseña restablecida"},
			{"An email has been sent to {0} containing instructions on how to reset your password.","Un correo electrónico se ha enviado a {0} con instrucciones acerca de como restablecer su contraseña."},
			{"Unable to reset password at this time. Are you connected to the internet?","Restablecimiento de contraseña imposible en ese momento. ¿Está conectado a internet?"},
			// SignUpPage
			{"First Name","Nombre"},
			{"Last Name","Apellido"},
			{"Confirm Password","Confirmar contraseña"},
			{"Creating Account...","Generando cuenta…"},
			{"An unknown error occurred","Se haproducido un error desconocido"},
			{"Registration Complete","Registro finalizado"},
			{"Please verify your email address and sign in.","Por favor, compruebe su correo electrónico y inicie la sesión."},
			{"Please select the charging site you will be using from the map above. {0}Tap the pin and site title to confirm your choice.","Por favor, elija el sitio de carga que utilizará en el mapa arriba. {0}Toque la marca y el título del sitio para confirmar su selección."},
			{"QR code or search location","Código QR o ubicación de búsqueda"},
			{"Unable to refresh chargers at this time. Please check your network connection.","Actualización de cargadores imposible en ese momento. Por favor, verifique su conexión."},
			{"No Results Found","No hay resultados"},
			{"No matching charge point or location has been found.","No se encontró punto de carga ni ubicación."},
			{"Please add more search text.","Por favor, añada más texto de búsqueda."},
			{"No Charger Selected","Ningún cargador seleccionado"},
			{"Please select a site and charger before proceeding.","Por favor, antes de proseguir, elija un sitio y un cargador."},
			// Main Page
			{"Account Details","Detalles de su cuenta"},
			{"Payment Details","Detalles de pago"},
			{"No Registered Payment Method","No hay método de pago registrado"},
			{"Would you like to sign out?","¿Desea finalizar su sesión?"},
			{"Account Settings","Ajustes de cuenta"},
			{ "Charge History","Historial de cargas"},
			{ "Terms and Conditions","Condiciones"},
			{"Privacy Policy","Política de privacidad"},
			{"Visit garraLin.com","Visite garraLin.com"},
			{"Sign Out","Finalizar sesión"},
			{"Close","Cerrar"},
			{ "Use the buttons below to pause your charging session or send an additional unlock cable request. Under normal operation, your charging session will end when you unplug the charger.","Utilice los botones que se encuentran abajo para pausar su sesión de carga o para mandar otra solicitud de desbloqueo de cable. En condiciones normales, su sesión se terminará cuando se desenchufe el cargador."},
			{"Under normal operation, your charging session will end when you unplug the charger.","En condiciones normales, su sesión se terminará cuando se desenchufe el cargador."},
			{"Unlock Cable","Desbloquear cable"},
			{"Would you like to force unlock the cable?","¿Desea forzar el desbloqueo del cable?"},
			{"Cable Unlocked","Cable desbloqueado"},
			{"The cable has been unlocked successfully.","El cable ha sido desbloqueado con éxito"},
			{"Unable to Unlock","Desbloqueo imposible"},
			{"Unable to unlock the cable at this time. Please check your internet connection and try again.","No se pudo desbloquear el cable en este momento. Por favor, compruebe su conexión y vuelva a intentarlo."},
			{ "Pause Charge","Pausar carga"},
			{ "Would you like to pause charging?","¿Desea pausar la carga?"},
			{ "Charging Paused","Carga pausada"},
			{ "Charging has been paused. Please unplug your vehicle to end your session.","Su carga se ha detenido. Por favor, desenchufe su véhiculo para terminar su sesión."},
			{"Unable to Pause","Pausa imposible"},
			{ "Unable to pause charging at this time. Please check your internet connection and try again.","No se pudo pausar su carga en este momento. Por favor, compruebe su conexión y vuelva a intentarlo."},
			{ "Resume Charge","Reanudar carga"},
			{"Would you like to resume charging?","¿Desea reanudar la carga?"},
			{ "Charging Resumed","Carga reanudada"},
			{ "Charging has been resumed successfully.","Su carga se ha reanudado con éxito."},
			{"Unable to Resume","Reanudación imposible"},
			{"Unable to resume charging at this time. Please check your internet connection and try again.","No se pudo reanudar su carga en ese momento. Por favor, compruebe su conexión y vuelva a intentarlo."},
			{"Report Fault","Notificar problema"},
			{"Card Description","Descripción de tarjeta"},
			{"Enter a memorable name","Introduzca un nombre fácil de recordar"},
			{"Name on Card","Nombre del titular"},
			{"Enter exactly as shown", "Introduzca exactamente como se muestra"},
			{"Card Number","Número de tarjeta"},
			{"Expiry Date","Fecha de caducidad"},
			{"Month","Mes"},
			{"Year","Año"},
			{"CVV/CSC","CVV/CSC"},
			{"Registering new payment method.","Registrando nuevo método de pago."},
			{"Validating Card Details","Validando detalles de tarjeta"},
			{"Confirming changes to account, please wait.","Confirmando cambios de cuenta. Espere, por favor…"},
			{"Card Saved","Tarjeta guardada"},
			{"Your new payment method has been saved succesfully.","Su nuevo método de pago se ha guardado con éxito."},
			{"Card Error","Error de tarjeta"},
			{ "Unable to save payment method. Are you connected to the internet?","No se pudo guardar el método de pago. ¿Está conectado a internet?"},
			{"Please enter a valid expiry month (MM)","Por favor, introduzca un mes de vencimiento válido (MM)"},
			{"(MM)","(MM)"},
			{"Please enter a valid expiry year (YY)","Por favor, introduzca un año de vencimiento válido (AA)"},
			{"(YY)","(AA)"},
			{"Expiry date must be in the future","La fecha de caducidad debe ser posterior a la actual"},
			{"Please enter a valid 16 digit card number","Por favor, introduzca un número de tarjeta válido de 16 dígitos"},
			{"Please enter a valid CVV/CVC","Por favor, introduzca un código CVV/CVC"},
			{"Please enter a description for your card to help identify it","Por favor, introduzca una descripción de su tarjeta para poder identificarla"},
			{"Please enter the full name of the card holder","Por favor, introduzca el nombre y apellidos del titular de la tarjeta"},
			{ "No Payment Details","No hay detalles de pago"},
			{ "You have not registered a payment method for your account. This is required to use any public charge points. Would you like to enter this now?","Usted no ha registrado un método de pago para su cuenta. Este es un requisito para utilizar cualquier punto de carga. ¿Quiere introducirlo ahora?"},
			{ "Expired Payment Method","Método de pago expirado"},
			{ "Your primary payment method has expired and can no longer be used. This is required to use any public charge points. Would you like to add a new payment method?","Su método de pago principal ha expirado y ya no se puede utilizar. Ese es un requisito para utilizar cualquier punto de carga. ¿Quiere añadir un nuevo método de pago?"},
			{"Please read the terms and conditions","Por favor, lea las condiciones"},
			// Days of the week
			{"Monday","Lunes"},
			{"Tuesday","Martes"},
			{"Wednesday","Miércoles"},
			{"Thursday","Jueves"},
			{"Friday","Viernes"},
			{"Saturday","Sábado"},
			{"Sunday","Domingo"},
			// Months
			{ "January","Enero"},
			{ "February","Febrero"},
			{"March","Marzo"},
			{"April","Abril"},
			{"May","Mayo"},
			{"June","Junio"},
			{"July","Julio"},
			{"August","Agosto"},
			{"September","Septiembre"},
			{"October","Octubre"},
			{"November","Noviembre"},
			{"December","Diciembre"},
			// End Months
			{"kWh","kWh"},
			{"User","Usuario"},
			{"Hubs","Centros"},
			{"Drivers","Conductores"},
			{"Hosts","Hosts"},
			{"Installers","Instaladors"},
			{ "Username","Nombre de usuario"},
			{"Phase","Fase"},
			{"Search","Búsqueda"},
			{"Hub","Centro"},
			{"Host","Host"},
			{"Installer","Instalador"},
			{"Stock","Existencias"},
			{"Bay","Parking"},
			{"Connected","Conectado"},
			{"Control","Control"},
			{"Usage","Uso"},
			{"Open","Abrir"},
			{"Show","Más"},
			{"Site","Sitio"},
			{"Options","Ajustes"},
			{"Save","Guardar"},
			{ "Site Name","Nombre de sitio"},
			{"Site Description","Descripción de sitio"},
			{"Town","Ciudad"},
			{"Currency","Moneda"},
			{"Country","País"},
			{"Latitude","Latitud"},
			{ "Longitude","Longitud"},
			{"In Grace: {0}m left","Período gratuito: {0}m restantes"},
			{"Minutes","Minutos"},
			{"Limit by Time","Limitar por duración"},
			{"Limit by Cost","Limitar por precio"},
			{"Phases","Fases"},
			{"Save Hub Details","Guardar configuración del centro"},
			{"New Distribution Board","Nuevo cuadro de distribución"},
			{ "Name","Nombre"},
			{ "Rate","Alimentación"},
			{ "Driver","Conductor"},
			{"Sessions","Sesiones"},
			{ "Duration","Duración"},
			{"(HH:MM)","(hh:mm)"},
			{"Email","Correo electrónico"},
			{"Mobile","Teléfono"},
			{"Submit","Enviar"},
			{ "Title","Título"},
			{"Address","Dirección"},
			{"Postcode","Código postal"},
			{ "County","Provincia"},
			{"Send password reset email","Mandar un correo para restablecer la contraseña"},
			{ "View Usage","Mostrar cifras de uso"},
			{"Telephone","Teléfono"},
			{"Chargers","Cargadores"},
			{"Charger","Cargador"},
			{"Max Amps","Amperaje límite"},
			{"Disable","Desactivar"},
			{"Enable","Activar"},
			{"Public","Público"},
			{"Private","Privado"},
			{"Enabled","Activado"},
			{"Disabled","Desactivado"},
			{"Unknown","Desconocido"},
			{"Automatic","Automático"},
			{ "Static","Fijo"},
			{ "None","Ninguno"},
			{ "Single","Monofásico"},
			{ "Three","Trifásico"},
			{ "Amps","Amperios"},
			{"Delete","Borrar"},
			{"Info","Información" },
			{"Cable Connected","Cable conectado" },
			{"Edit","Editar" },
			{"Success","Operación exitosa"},
			{"Failure","Operación fallida"},
			{"Resume","Reanudar"},
			{ "Pause","Pausar"},
			{"Failed","Fallo" },
			{"Hide","Ocultar"},
			{ "Type","Tipo"},
			{ "Site Supply","Alimentación del sitio" },
			{"Safety Notice","Aviso de seguridad"},
			{"Live","En uso"},
			{"Bay Name","Parking"},
			{"Please check your email to reset your password","Por favor, compruebe su correo para restablecer su contraseña"},
			// Message service
			{"Session Expired","Su sesión ha caducado"},
			{"Your login session has expired - please sign in again","Su sesión ha caducado - por favor, reinicie la sesión"},
			{"No Payment Method","No hay método de pago"},
			{"Returning to site select","Reiniciando a la selección de sitio"},
			{ "Please select your charging options","Por favor, seleccione sus ajustes de carga"},
			{ "Ready to Charge","Listo para cargar"},
			{ "Available(No EV)","Disponible"},
			{"Unable to start charging - please add a payment method.","No se pudo iniciar la carga - por favor, introduzca un método de pago."},
			{ "Charging has resumed successfully.",	"La carga se ha reanudado correctamente"},
			{ "Under normal operation, your charging session will end when you unplug the charger. Would you like to force unlock the cable?",	"En circunstancias normales, su sesión de carga se terminará cuando desenchufe el cargador. ¿Desea forzar el desbloqueo del cable?"},
			{ "Payment Method Expired","Método de pago expirado"},
			{ "You do not have a valid payment method on record for charge points in this region. This is required in order to confirm your charging session. Would you like to add one now?","Usted no ha registrado un método de pago válido para puntos de carga en esta zona. Este es un requisito para confirmar su sesión. ¿Quiere introducirlo ahora?"},
			{ "Your payment method for charge points in this region has expired. You must update this in order to confirm your charging session. Would you like to update now?","Su método de pago ha expirado. Este es un requisito para confirmar su sesión. ¿Quiere actualizarlo ahora?"},
			{ "Loading charge history, please wait.","Obteniendo historial de cargas, espere, por favor…"},
			{ "Position the QR code, on the side of the charger, in the window below to scan","Escanee el código QR"},
			{ "Off-Peak Only","Hora valle únicamente"},
			{ "Payment Testing","Prueba de pago"},
			{ "Select Card: ","Seleccionar tarjeta:"},
			{ "Expiry","Fecha de caducidad"},
			{ "This data was last updated over 5 minutes ago. Please use the refresh button to request an update.","Estos datos se han actualizados hace más que 5 minutos. Por favor, haga clic en el botón Actualizar."},
			{"Failed to register user due to:","No se pudo registrar el usuario a causa de:"},
			{ "Your host has allowed you to charge on this site free of charge.","El dueño le ha permitido cargar en este sitio de forma gratuita."},
			{"Resend Verification Email","Reenviar correo electrónico de verificación"},
			{"Would you like to request a new verification email to the address {0}?","¿Desea solicitar un correo electrónico de verificación a {0}?"},
			{"A new verification code has been sent to {0}.","Un nuevo código de verificación correo electrónico se ha enviado a {0}."},
			{ "Unable to resend verification email. Are you connected to the internet?","No se puede volver a enviar el correo electrónico de verificación. ¿Está conectado a internet?"},
			{"Please enter the email address associated with your account.","Por favor, introduzca la dirección de correo electrónico asociada a su cuenta."},
			// Demo
			{"This operation is not available to demo users - please register an account using the elbeNia to use this feature.","Esta operación no está disponible para usuarios de demostración; registre una cuenta con la aplicación elbeNia para usar esta función."},
			{"Demo Account","Usuario de demostración"}
        };

        /// <summary>
        /// Nynorsk pack, returned for "nn", with the same comparer and the same uniqueness rule as
        /// the Spanish pack. Values are handed back exactly as written, so a placeholder such as
        /// the {0} in "Ventar... {0}" reaches the caller unfilled. A value that renumbers or drops
        /// a placeholder therefore changes what the caller's arguments fill. Each pack stands
        /// alone: "Reset Schedule to Zero" is a key here and in the Bokmål pack but not in the
        /// Spanish one, so under "es" that string comes back in English.
        /// </summary>
        static Dictionary<string, string> Nynorsk = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
			{"Session Options","Fleire val"},
			{"Return","Tilbake"},
			{"Cancel","Avbryt"},
			{"Confirm","Stadfest"},
			{"Confirm Charge","Stadfest lading"},
			{"Continue","Neste"},
			{"Back","Førre"},
			{"Yes","Ja"},
			{"No","Nei"},
			{"Ok","OK"},
			{"Find on Map","Finn i kart"},
			{"Sign Up","Ny brukar"},
			{"Sign In","Logg inn"},
			{"Register","Registrer"},
			{"Charge Options","Ladeval"},
			{"Add New","Legg til ny"},
			{"Accept","Godta"},
			{"Decline","Avvis"},
			{"Update","Oppdater"},
			{"Waiting {0}","Ventar... {0}"},
			{"Available","Ledig"},
			{"Ready","Klar"},
			{"In Use","I bruk"},
			{"Offline","Fråkopla"},
			{"Retrieving Status","Oppdaterer status"},
			{"Charging","Lading i gang"},
			{"Paused","I pause"},
			{"Last Updated","Sist oppdatert"},
			{"Start Time","Starttid"},
			{"Status","Status"},
			{"Power Used","Straumforbruk"},
			{"Estimated Cost","Førebels beløp"},
			{"Unplug the car to automatically end the session","Kople frå for å stansa lading"},
			{"Loading charge history, please wait","Hentar ladehistorikk, ver venleg vent"},
			{"Total","Totalt"},
			{"Location","Stad"},
			{"Power (kWh)","kWt"},
			{"Cost","Beløp"},
			{"Just Charge","Berre lading"},
			{"Charge for","Ladd i"},
			{"Hours","timar"},
			{"Limit Cost","Lading med beløpsgrense"},
			{"Limit Time","Lading med tidsgrense"},
			{"Limit Power","Lading med energigrense"},
			{"Charge by Time","Lading inntil manuell stopp"},
			{"You will be charged {0} per {1} minutes until disconnection","Du vert belasta {0} pr. {1} minutt, inntil sambandet vert brote"},
			{"Price per {0} minute interval: {1}","Pris pr. påbyrja {0} minutt: {1}"},
			{"No Option Selected","Ingen val gjort"},
			{"No time limit specified","Tidsgrense ikkje vald"},
			{"Charge for {0} hours ({1} total)","Lading opptil {0} timar ({1})"},
			{"No power limit specified","Ingen energigrense oppgjeve"},
			{"Charge for {0} kWh({1} total)","Lada opptil {0} kWh ({1})"},
			{"No cost specified","Ingen beløpsgrense oppgjeve"},
			{"Invalid Time","Ugyldig tid"},
			{"Please select a valid charge duration.","Ver venleg og oppgje korrekt ladetid"},
			{"Invalid Cost","Ugyldig beløp"},
			{"Please select a valid charge cost.","Ver venleg og oppgje korrekt ladebeløp"},
			{"Invalid Power Limit","Ugyldig energigrense"},
			{"Please enter a valid power limit (in kWh).","Ver venleg og oppgje korrekt energigrense(kWt)"},
			{"Charge Type","Type lading"},
			{"Total Cost","Totalbeløp"},
			{"Total Power","Total energimengd"},
			{"By confirming you acknowledge that you will be charged for the cost of using this session","Eg godtek at eg vert belasta for denne ladinga"},
			{"By confirming you acknowledge that you wish to begin this session","Eg stadfestar at eg vil starta lading"},
			{"Select EO Charger","Vel EO-lader"},
			{"Position the QR code in the window below to scan","Plasser QR-koden i vindauget under for å lesast"},
			{"Or","eller"},
			{"No Charger Connected","Ingen lader tilkopla"},
			{"Please ensure you are plugged in to the selected charge point and try again","Vennlegast sjekk at du er kopla til rett lader, og prøv igjen"},
			{"Charge Point In Use","Lader oppteke"},
			{"The selected charge point has been confirmed by another user","Valt lader er oppteke av ein annan brukar"},
			{"Charge Point Offline","Lader ikkje tilgjengeleg"},
			{"This charge point is currently offline. If your car is connected, please check this app later and confirm charge when it is back online. Your charge session will be free until this point.","Valt lader er ikkje tilgjengeleg akkurat no.Ver venleg og prøv igjen seinare. Ingen belastning før valde lader er tilgjengeleg igjen, og lading vert stadfest i menyen"},
			{"Invalid Code","Ugyldig QR-kode"},
			{"The scanned QR code is not a supported charging point.","QR-koden er ikkje gyldig for denne ladaren"},
			{"Currently Offline","Ikkje tilgjengeleg akkurat no"},
			{"Would you like to save the scanned QR Code?","Lagre QR-kode for seinare nytte?"},
			{"Driver Email","Bilførar sin e-postadresse"},
			{"Password","Passord"},
			{"Reset Password","Lage nytt passord"},
			{"Signing in...","Loggar inn…"},
			{"Error signing in - please verify your email","Feil i innlogginga - sjekk e-postadressa"},
			{"Error signing in - unable to reach login server","Feil i innlogginga - ingen samband med servar"},
			{"Error signing in - unknown username and password combination","Feil i innlogginga - ukjent brukarnamn eller passord"},
			{"Error signing in - please enter your username and password","Feil i innlogginga - ver venleg og skriv inn brukarnamn og passord"},
			{"Invalid Username","Ugyldig brukarnamn"},
			{"Please enter the email address associated with your account before resetting your password.","Ver venleg og skriv inn e-postadressa brukt for å oppretta nytter"},
			{"Would you like to request a password reset email to the address {0}?","Ynskjer du rettleiing for nytt passord sendt til denne e-postadressa; {0}?"},
			{"Password Reset","Tilbakestill passord"},
			{"An email has been sent to {0} containing instructions on how to reset your password.","Ein e-post med rettleiing for å laga nytt passord er sendt til {0}"},
			{"Unable to reset password at this time. Are you connected to the internet?","Kan ikkje laga nytt passord akkurat no. Sjekk internettsambandet"},
			// SignUpPage
			{"First Name","Førenamn / mellomnamn"},
			{"Last Name","Etternamn"},
			{"New Password","Nytt passord"},
			{"Confirm Password","Stadfest passord"},
			{"Creating Account...","Opprettar nytter…"},
			{"An unknown error occurred","Ein ukjend feil oppstod"},
			{"Registration Complete","Registrering ferdig"},
			{"Please verify your email address and sign in.","Ver venleg og stadfest e-postadressa, og logg inn"},
			{"Please select the charging site you will be using from the map above. {0}Tap the pin and site title to confirm your choice.","Ver venleg og vel ladestad i karta over. {0}Trykk på ikonet og på stadnamnet for å velja."},
			{"QR code or search location","Skann QR-kode, eller søk etter ladestad"},
			{"Unable to refresh chargers at this time. Please check your network connection.","Kan ikkje oppdatera ladarar akkurat no. Sjekk internettsambandet"},
			{"No Results Found","Ingen resultat"},
			{"No matching charge point or location has been found.","Kan ikkje finne ønsket ladestasjon eller stad"},
			{"Please add more search text.","For lite søketekst"},
			{"No Charger Selected","Lader ikkje vald"},
			{"Please select a site and charger before proceeding.","Ver venleg og vel stad og lader før du går vidare"},
			// Main Page
			{"Account Details","Brukarinformasjon"},
			{"Payment Details","Betalingsinformasjon"},
			{"No Registered Payment Method","Ingen registrerte betalingsmåte"},
			{"Would you like to sign out?","Ynskjer du å logga ut?"},
			{"Account Settings","Brukarinstillingar"},
			{"Charge History","Ladehistorikk"},
			{"Terms and Conditions","Vilkår og føresetnader"},
			{"Privacy Policy","Personvernsfråsegn"},
			{"Visit garraLin.com","Gå til GarraLin.com"},
			{"Sign Out","Logg ut"},
			{"Close","Lukk"},
			{"Use the buttons below to pause your charging session or send an additional unlock cable request. Under normal operation, your charging session will end when you unplug the charger.","Bruk knappane nedanfor for å pause ladinga, eller send ein ytterlegare førespurnad om å løysa ut kabel. Under normal drift vert ladinga avslutta når du koplar frå kabelen"},
			{"Unlock Cable","Løys ut kabel"},
			{"Would you like to force unlock the cable?","Vil du tvinga kabel til å løysa ut?"},
			{"Cable Unlocked","Kabel løyst ut"},
			{"The cable has been unlocked successfully.","Kabelen er no løyst ut"},
			{"Unable to Unlock","Kan ikkje løyse ut kabel"},
			{"Unable to unlock the cable at this time. Please check your internet connection and try again.","Kabelen kan ikkje løysast ut akkurat no. Sjekk internettsambandet og prøv igjen"},
			{"Pause Charge","Pause lading"},
			{"Would you like to pause charging?","Vil du setja lading i pause?"},
			{"Charging Paused","Lading i pause"},
			{"Charging has been paused. Please unplug your vehicle to end your session.","Lading er no sett i pause. Ver venleg og kopla frå bilen for å avslutta"},
			{"Unable to Pause","Kan ikkje pause"},
			{"Unable to pause charging at this time. Please check your internet connection and try again.","Kan ikkje setja lading i pause. Sjekk internettsambandet og prøv igjen. "},
			{"Resume Charge","Gjenoppta lading"},
			{"Would you like to resume charging?","Vil du gjenoppta lading?"},
			{"Charging Resumed","Lading gjenoppteke"},
			{"Charging has been resumed successfully.","Ladinga er no gjenoppteke"},
			{"Unable to Resume","Kan ikkje gjenoppta"},
			{"Unable to resume charging at this time. Please check your internet connection and try again.","Kan ikkje gjenoppta lading akkurat no. Sjekk internettsambandet og prøv igjen"},
			{"Report Fault","Rapportera feil"},
			{"Card Description","Betalingskort skildring"},
			{"Enter a memorable name","Gje ei kort skildring(eller namn) for å identifisera betalingskortet"},
			{"Name on Card","Namnet til korthaldar"},
			{"Enter exactly as shown", "Namn, slik det står på kortet"},
			{"Card Number","Kortnummer"},
			{"Expiry Date","Utløpsdato"},
			{"Month","Månad"},
			{"Year","År"},
			{"CVV/CSC","CVV/CVC"},
			{"Registering new payment method.","Registrerer ny betalingsmåte"},
			{"Validating Card Details","Godkjenner kortdetaljar"},
			{"Confirming changes to account, please wait.","Oppdaterer endringar, ver venleg og vent"},
			{"Card Saved","Kort lagra"},
			{"Your new payment method has been saved succesfully.","Det nye betalingskortet ditt er no lagra"},
			{"Card Error","Kortfeil"},
			{"Unable to save payment method. Are you connected to the internet?","Kan ikkje lagra betalingskort. Sjekk internettsambandet"},
			{"Please enter a valid expiry month (MM)","Tast inn gyldig utløpsmånad(MM)"},
			{"(MM)","(MM)"},
			{"Please enter a valid expiry year (YY)","Tast inn gyldig utløpsår(ÅÅ)"},
			{"(YY)","(ÅÅ)"},
			{"Expiry date must be in the future","Utløpsdato må vera frami tid"},
			{"Please enter a valid 16 digit card number","Tast inn gyldig kortnummer, 16 siffer"},
			{"Please enter a valid CVV/CVC","Tast inn gyldig CVV/CVC"},
			{"Please enter a description for your card to help identify it","Tast inn korttype"},
			{"Please enter the full name of the card holder","Tast inn fullt namn, slik det står på kortet"},
			{"No Payment Details","Ingen betalingsinformasjon"},
			{"You have not registered a payment method for your account. This is required to use any public charge points. Would you like to enter this now?","Ingen betalingskort er registrert. Dette er naudsynt for å bruka offentleg tilgjengelege ladestasjonar.Ynskjer du å registrera eit betalingskort no?"},
			{"Expired Payment Method","Betalingskort er gått ut"},
			{"Your primary payment method has expired and can no longer be used. This is required to use any public charge points. Would you like to add a new payment method?","Betalingskortet er gått ut, og kan ikkje lenger nyttast.Dette er naudsynt for å bruka offentleg tilgjengelege ladestasjonar.Ynskjer du å registrera eit nytt betalingskort no?"},
			{"Please read the terms and conditions","Ver venleg og les vilkår og føresetnader"},
			// Days of the week
			{"Monday","Måndag"},
			{"Tuesday","Tysdag"},
			{"Wednesday","Onsdag"},
			{"Thursday","Torsdag"},
			{"Friday","Fredag"},
			{"Saturday","Laurdag"},
			{"Sunday","Sundag"},
			// Months
			{"January","Januar"},
			{"February","Februar"},
			{"March","Mars"},
			{"April","April"},
			{"May","Mai"},
			{"June","Juni"},
			{"July","Juli"},
			{"August","August"},
			{"September","September"},
			{"October","Oktober"},
			{"November","November"},
			{"December","Desember"},
			// End Months
			{"kWh","kWt"},
			{"User","Brukar"},
			{"Hubs","Huber"},
			{"Drivers","Bilførarar"},
			{"Hosts","Vertar"},
			{"Installers","Installatørar"},
			{"Username","Brukarnamn"},
			{"Phase","Fase"},
			{"Search","Søk"},
			{"Hub","Hub"},
			{"Host","Vert"},
			{"Installer","Installatør"},
			{"Stock","Lagar"},
			{"Bay","Dokk"},
			{"Connected","Tilkopla"},
			{"Control","Kontroll"},
			{"Usage","Bruk"},
			{"Open","Open"},
			{"Show","Vis meir"},
			{"Site","Ladestad"},
			{"Options","Val"},
			{"Save","Lager"},
			{"Site Name","Stadnamn"},
			{"Site Description","Stadskildring"},
			{"Town","By"},
			{"Currency","Valuta"},
			{"Country","Land"},
			{"Latitude","Breiddegrad"},
			{"Longitude","Lengdegrad"},
			{"Minutes","Minutt"},
			{"Limit by Time","Tidsgrense"},
			{"Limit by Cost","Beløpsgrense"},
			{"Phases","Fasar"},
			{"Save Hub Details","Lagre hubinformasjon"},
			{"New Distribution Board","Ny fordelingstavle"},
			{"Name","Namn"},
			{"Rate","Styrke"},
			{"Driver","Bilførar"},
			{"Sessions","Økter"},
			{"Duration","Varigheit"},
			{"(HH:MM)","(TT:MM)"},
			{"Email","e-post"},
			{"Mobile","Mobilnummer"},
			{"Submit","Send"},
			{"Title","(Not used in Norwegian)"},
			{"Address","Adresse"},
			{"Postcode","Postnummer"},
			{"County","Poststad"},
			{"Send password reset email","Send e-post for å tilbakestille passord"},
			{"View Usage","Sjå nytte"},
			{"Telephone","Telefon"},
			{"Chargers","Ladarar"},
			{"Charger","Lader"},
			{"Max Amps","Maks Ampere"},
			{"Max","Maks"},
			{"Disable","Deaktiver"},
			{"Enable","Aktiver"},
			{"Public","Offentleg"},
			{"Private","Privat"},
			{"Enabled","Aktivert"},
			{"Disabled","Deaktivert"},
			{"Unknown","Ukjent"},
			{"Automatic","Automatisk"},
			{"Static","Statisk"},
			{"None","Ingen"},
			{"Single","Ein"},
			{"Three","Tre"},
			{"Amps","Ampere"},
			{"Delete","Slett"},
			{"Info","Info" },
			{"Cable Connected","Kabel tilkopla" },
			{"Edit","Endre" },
			{"Success","Vellukka"},
			{"Failure","Mislukka"},
			{"Resume","Gjenoppta"},
			{"Pause","Pause"},
			{"Failed","Mislukkast" },
			{"Hide","Skjul"},
			{"Type","Type "},
			{"Site Supply","Straumforsyning" },
			{"Safety Notice","Tryggleiksinfo"},
			{"Live","Operativ"},
			{"Bay Name","Dokk namn"},
			{"Please check your email to reset your password","Sjekk tilsendt e-post for å nullstille passordet"},
			// Message service
			{"Session Expired","Tidsavbrot"},
			{"Your login session has expired - please sign in again","Økta er gått ut.Logg inn på nytt"},
			{"No Payment Method","Inga betalingsmåte"},
			{"Returning to site select","Tilbake til vald stad"},
			{"Please select your charging options","Ver venleg og gjera val for lading"},
			{"Ready to Charge","Klar for lading"},
			{"Available(No EV)","Ledig(Ingen el-kjøyretøy)"},
			{"Unable to start charging - please add a payment method.","Kan ikkje starte lading.Legg til betalingsmåte"},
			{"Charging has resumed successfully.","Lading er gjenoppteke"},
			{"Under normal operation, your charging session will end when you unplug the charger. Would you like to force unlock the cable?","Ved normal drift vil ladeøkta stoppa når du koplar frå ladaren.Vil du tvinga kabelen til å løysa ut?"},
			{"Payment Method Expired","Betalingsmåte utgått"},
			{"You do not have a valid payment method on record for charge points in this region. This is required in order to confirm your charging session. Would you like to add one now?","Du har ikkje registrert ein gyldig betalingsmåte for ladestasjonar i dette området. Det er naudsynt for å stadfesta din ladeøkt. Ynskjer du å registrera ein no?"},
			{"Your payment method for charge points in this region has expired. You must update this in order to confirm your charging session. Would you like to update now?","Betalingsmåten din for ladestasjonar i dette området er utgått. Du må oppdatera dette for å stadfesta din ladeøkt. Ynskjer du å oppdatera no?"},
			{"Loading charge history, please wait.","Laster ladehistorikk. Ver venleg og vent"},
			{"Position the QR code, on the side of the charger, in the window below to scan","Skann QR-koden, som du finn på sida av ladaren"},
			{"Off-Peak Only","Berre ved lite trafikk"},
			{"Payment Testing","Betalingstest"},
			{"Select Card: ","Vel kort"},
			{"Expiry","Utløps"},
			{"This data was last updated over 5 minutes ago.Please use the refresh button to request an update.","Informasjonen vart oppdatert for meir enn 5 minutt sidan. Trykk 'oppdater' for å lasta på nytt"},
			// New ones
			{"Reset Schedule to Zero","Tilbakestill tidsplan til null"},
			{"This will reset the allocated amps for each charger to zero at all times.Please input your new schedule following this operation.","Dette vil tilbakestille tildelte Ampere for kvar lader til null til kvar og ei tid.Ver venleg og skriv inn din nye tidsplan etter denne operasjonen."},
			{"Confirm and Reset Schedule","Stadfest, og tilbakestill tidsplan"},
			{"This will evenly distribute the amps available between all chargers on site, overwriting any existing schedule.Please review your new schedule following this operation and make any necessary adjustments.","Dette vil fordela tilgjengeleg Ampere jamt mellom alle ladarar på staden, og vil skrive over alle eksisterande tidsplanar.Sjekk din nye tidsplan etter denne operasjonen og gjer naudsynte endringar"},
			{"Maximise Schedule","Maksimer tidsplan"},
			{"This will apply the maximum amount of amps possible to each charger on site sequentially until all site supply is consumed, overwriting any existing schedule.Please review your new schedule following this operation and make any necessary adjustments.","Dette vil gje maksimal Ampere til kvar lader på staden sekvensielt inntil forsyninga er uttømd, og vil skrive over alle eksisterande tidsplanar.Sekk din nye tidsplan etter denne operasjonen og gjer naudsynte endringar"},
			{"Failed to register user due to:","Klarte ikkje å registrera brukar fordi:"},
			{"Your host has allowed you to charge on this site free of charge.","Verten din har tillate at du lader gratis på denne staden"},
			{"Free charge","Gratis lading"},
			{"Unassign Charger","Lader ikkje tilordna"},
			{"Do you wish to unassign this charger from the distribution board?","Ynskjer du å fjerna ladaren frå fordelingstavlen?"},
			{"Resend Verification Email","Send e-post med stadfesting på nytt"},
			{"Would you like to request a new verification email to the address {0}?","Ynskjer du e-post med stadfesting sendt på nytt til {0}?"},
			{"A new verification code has been sent to {0}.","Ein ny stadfestingkode er send til {0}."},
			{"Unable to resend verification email. Are you connected to the internet?","Kan ikkje senda e-post med stadfesting si på nytt.Er du kopla til internett?"},
			{"Please enter the email address associated with your account.","Skriv inn e-postadressa registrert på kontoen din"},
			{"Tap here to resend your verification email.","Trykk her for å senda e-post med stadfesting på nytt"},
			{"Copied to Clipboard","Kopiert til utklippstavle"},
			{"The charger list has been copied to your clipboard.Please paste this into the fenlaTro Web Setup charger text input","Lista med ladarar er kopiert til utklippstavla.Vennlegast lim denne inn i EOHubens tekstboks for nettoppsett av ladarar "},
			{"Export Charger List","Eksporter liste over ladarar"},
			{"Return to Stock","Tilbakefør til lager"},
			{"Do you wish to return this charger to stock? If this charger is still connected to an fenlaTro, it will no longer function as expected.","Vil du tilbakeføra denne ladaren til lager? Dersom ladaren framleis er knytt til ein FenlaTro, vil han ikkje lenger fungera som forventa"},
			{"You have no session options selected for this site.Without any session options, elbeNia users will not be able to confirm a charge. Please enable at least one session option to enable this site for app use.","Ingen alternativ for ladeøkt vald for denne ladestaden. Utan øktalternativ vil ElbeNia-brukarar ikkje kunne starta lading.Vennlegast aktiver minst eitt øktalternativ for å aktivera denne ladestaden for App-bruk"},
			{"Function Not Available","Funksjonen er ikkje tilgjengeleg"},
			{"The search function is not available to demo users as the data displayed has been anonymised.","Søkefunksjonen er ikkje tilgjengeleg for demo-brukarar då opplysningane som vert vist er anonymiserte"},
			{"This operation is not available to demo users - please register an account using the elbeNia to use this feature. ","Denne handlinga er ikkje tilgjengeleg for demo-brukarar.Ver venleg og opprett ein konto i EOAppen for å bruke denne funksjonen"},
			{"Demo Account","Demo-konto"},
        };

        /// <summary>
        /// Same key rules as the other packs. A key that matches here but is spaced differently
        /// elsewhere is translated only for this language. A value is returned exactly as written, including trailing spaces such as "Type ".
        /// </summary>
        static Dictionary<string, string> Bokmal = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
			{"Session Options","Flere valg"},
			{"Return","Tilbake"},
			{"Cancel","Avbryt"},
			{"Confirm","Bekreft"},
			{"Confirm Charge","Bekreft lading"},
			{"Continue","Neste"},
			{"Back","Forrige"},
			{"Yes","Ja"},
			{"No","Nei"},
			{"Ok","OK"},
			{"Find on Map","Finn i kart"},
			{"Sign Up","Ny bruker"},
			{"Sign In","Logg inn"},
			{"Register","Registrer"},
			{"Charge Options","Ladevalg"},
			{"Add New","Legg til ny"},
			{"Accept","Godta"},
			{"Decline","Avvis"},
			{"Update","Oppdater"},
			{"Waiting {0}","Venter... {0}"},
			{"Available","Ledig"},
			{"Ready","Klar"},
			{"In Use","I bruk"},
			{"Offline","Frakoblet"},
			{"Retrieving Status","Oppdaterer status"},
			{"Charging","Lading pågår"},
			{"Paused","I pause"},
			{"Last Updated","Sist oppdatert"},
			{"Start Time","Starttid"},
			{"Status","Status"},
			{"Power Used","Strømforbruk"},
			{"Estimated Cost","Foreløpig beløp"},
			{"Unplug the car to automatically end the session","Koble fra for å stanse lading"},
			{"Loading charge history, please wait","Henter ladehistorikk, vennligst vent"},
			{"Total","Totalt"},
			{"Location","Sted"},
			{"Power (kWh)","kWt"},
			{"Cost","Beløp"},
			{"Just Charge","Kun lading"},
			{"Charge for","Lade i"},
			{"Hours","timer"},
			{"Limit Cost","Lading med beløpsgrense"},
			{"Limit Time","Lading med tidsgrense"},
			{"Limit Power","Lading med energigrense"},
			{"Charge by Time","Lading inntill manuell stopp"},
			{"You will be charged {0} per {1} minutes until disconnection","Du belastes {0} pr. {1} minutter, inntil forbindelsen brytes"},
			{"Price per {0} minute interval: {1}","Pris pr. påbegynte {0} minutter: {1}"},
			{"No Option Selected","Ingen valg foretatt"},
			{"No time limit specified","Tidsgrense ikke valgt"},
			{"Charge for {0} hours ({1} total)","Lading opptil {0} timer ({1})"},
			{"No power limit specified","Ingen energigrense oppgitt"},
			{"Charge for {0} kWh ({1} total)","Lade opptil {0} kWh ({1})"},
			{"No cost specified","Ingen beløpsgrense oppgitt"},
			{"Invalid Time","Ugyldig tid"},
			{"Please select a valid charge duration.","Vennligst oppgi korrekt ladetid"},
			{"Invalid Cost","Ugyldig beløp"},
			{"Please select a valid charge cost.","Vennligst oppgi korrekt ladebeløp"},
			{"Invalid Power Limit","Ugyldig energigrense"},
			{"Please enter a valid power limit (in kWh).","Vennligst oppgi korrekt energigrense (kWt)"},
			{"Charge Type","Type lading"},
			{"Total Cost","Totalbeløp"},
			{"Total Power","Total energimengde"},
			{"By confirming you acknowledge that you will be charged for the cost of using this session","Jeg godtar at jeg belastes for denne ladingen"},
			{"By confirming you acknowledge that you wish to begin this session","Jeg bekrefter at jeg vil starte lading"},
			{"Select EO Charger","Velg eo-lader"},
			{"Position the QR code in the window below to scan","Plasser QR-koden i vinduet under for å leses"},
			{"Or","eller"},
			{"No Charger Connected","Ingen lader tilkoblet"},
			{"Please ensure you are plugged in to the selected charge point and try again","Vennligst sjekk at du er koblet til rett lader, og prøv igjen"},
			{"Charge Point In Use","Lader opptatt"},
			{"The selected charge point has been confirmed by another user","Valgt lader er opptatt av en annen bruker"},
			{"Charge Point Offline","Lader ikke tilgjengelig"},
			{"This charge point is currently offline. If your car is connected, please check this app later and confirm charge when it is back online. Your charge session will be free until this point.","Valgt lader er ikke tilgjengelig akkurat nå. Vennligst prøv igjen senere. Ingen belastning før valgte lader er tilgjengelig igjen, og lading bekreftes i menyen"},
			{"Invalid Code","Ugyldig QR-kode"},
			{"The scanned QR code is not a supported charging point.","QR-koden er ikke gyldig for denne laderen"},
			{"Currently Offline","Ikke tilgjengelig akkurat nå"},
			{"Would you like to save the scanned QR Code?","Lagre QR-kode for senere bruk?"},
			{"Driver Email","Bilførers ePostadresse"},
			{"Password","Passord"},
			{"Reset Password","Lage nytt passord"},
			{"Signing in...","Logger inn…"},
			{"Error signing in - please verify your email","Feil i innlogging - sjekk ePostadresse"},
			{"Error signing in - unable to reach login server","Feil i innlogging - ingen forbindelse med server"},
			{"Error signing in - unknown username and password combination","Feil i innlogging - ukjent brukernavn eller passord"},
			{"Error signing in - please enter your username and password","Feil i innlogging - vennligst skriv inn brukernavn og passord"},
			{"Invalid Username","Ugyldig brukernavn"},
			{"Please enter the email address associated with your account before resetting your password.","Vennligst skriv inn ePostadresse brukt for å opprette bruker"},
			{"Would you like to request a password reset email to the address {0}?","Ønsker du veiledning for nytt passord sendt til denne ePostadressen; {0}?"},
			{"Password Reset","Tilbakestill passord"},
			{"An email has been sent to {0} containing instructions on how to reset your password.","En ePost med veiledning for å lage nytt passord er sendt til {0}"},
			{"Unable to reset password at this time. Are you connected to the internet?","Kan ikke lage nytt passord akkurat nå. Vennligst sjekk internettforbindelsen"},
			// SignUpPage
			{"First Name","Fornavn / mellomnavn"},
			{"Last Name","Etternavn"},
			{"New Password","Nytt passord"},
			{"Confirm Password","Bekreft passord"},
			{"Creating Account...","Oppretter bruker…"},
			{"An unknown error occurred","En ukjent feil oppstod"},
			{"Registration Complete","Registrering ferdig"},
			{"Please verify your email address and sign in.","Vennligst bekreft ePostadresse, og logg inn"},
			{"Please select the charging site you will be using from the map above. {0}Tap the pin and site title to confirm your choice.","Vennligst velg ladested i kartet over. {0}Trykk på ikonet og på stedsnavnet for å velge."},
			{"QR code or search location","Skann QR-kode, eller søk etter ladested"},
			{"Unable to refresh chargers at this time. Please check your network connection.","Kan ikke oppdatere ladere akkurat nå. Vennligst sjekk internettforbindelsen"},
			{"No Results Found","Ingen resultat"},
			{"No matching charge point or location has been found.","Kan ikke finne ønsket ladestasjon eller sted"},
			{"Please add more search text.","For lite søketekst"},
			{"No Charger Selected","Lader ikke valgt"},
			{"Please select a site and charger before proceeding.","Vennligst velg sted og lader før du går videre"},
			// Main Page
			{"Account Details","Brukerinformasjon"},
			{"Payment Details","Betalingsinformasjon"},
			{"No Registered Payment Method","Ingen registrerte betalingsmåte"},
			{"Would you like to sign out?","Ønsker du å logge ut?"},
			{"Account Settings","Brukerinstillinger"},
			{"Charge History","Ladehistorikk"},
			{"Terms and Conditions","Vilkår og betingelser"},
			{"Privacy Policy","Personvernerklæring"},
			{"Visit garraLin.com","Gå til garraLin.com"},
			{"Sign Out","Logg ut"},
			{"Close","Lukk"},
			{"Use the buttons below to pause your charging session or send an additional unlock cable request. Under normal operation, your charging session will end when you unplug the charger.","Bruk knappene nedenfor for å pause ladingen, eller send en ytterligere forespørsel om å løse ut kabel. Under normal drift avsluttes ladingen når du kobler fra kabelen"},
			{"Unlock Cable","Løs ut kabel"},
			{"Would you like to force unlock the cable?","Vil du tvinge kabel til å løse ut?"},
			{"Cable Unlocked","Kabel løst ut"},
			{"The cable has been unlocked successfully.","Kabelen er nå løst ut"},
			{"Unable to Unlock","Kan ikke løse ut kabel"},
			{"Unable to unlock the cable at this time. Please check your internet connection and try again.","Kabelen kan ikke løses ut akkurat nå. Vennligst sjekk internettforbindelsen og prøv igjen"},
			{"Pause Charge","Pause lading"},
			{"Would you like to pause charging?","Vil du sette lading i pause?"},
			{"Charging Paused","Lading i pause"},
			{"Charging has been paused. Please unplug your vehicle to end your session.","Lading er nå satt i pause. Vennligst koble fra bilen for å avslutte"},
			{"Unable to Pause","Kan ikke pause"},
			{"Unable to pause charging at this time. Please check your internet connection and try again.","Kan ikke sette lading i pause. Vennligst sjekk internettforbindelsen og prøv igjen. "},
			{"Resume Charge","Gjenoppta lading"},
			{"Would you like to resume charging?","Vil du gjenoppta lading?"},
			{"Charging Resumed","Lading gjenopptatt"},
			{"Charging has been resumed successfully.","Ladingen er nå gjenopptatt"},
			{"Unable to Resume","Kan ikke gjenoppta"},
			{"Unable to resume charging at this time. Please check your internet connection and try again.","Kan ikke gjenoppta lading akkurat nå. Sjekk internettforbindelsen og prøv igjen"},
			{"Report Fault","Rapportere feil"},
			{"Card Description","Betalingskort beskrivelse"},
			{"Enter a memorable name","Gi en kort beskrivelse (eller navn) for å identifisere betalingskortet"},
			{"Name on Card","Kortholders navn"},
			{"Enter exactly as shown", "Navn, slik det står på kortet"},
			{"Card Number","Kortnummer"},
			{"Expiry Date","Utløpsdato"},
			{"Month","Måned"},
			{"Year","År"},
			{"CVV/CSC","CVV/CVC"},
			{"Registering new payment method.","Registrerer ny betalingsmåte"},
			{"Validating Card Details","Godkjenner kortdetaljer"},
			{"Confirming changes to account, please wait.","Oppdaterer endringer, vennligst vent"},
			{"Card Saved","Kort lagret"},
			{"Your new payment method has been saved succesfully.","Ditt nye betalingskort er nå lagret"},
			{"Card Error","Kortfeil"},
			{"Unable to save payment method. Are you connected to the internet?","Kan ikke lagre betalingskort. Sjekk internettforbindelsen"},
			{"Please enter a valid expiry month (MM)","Tast inn gyldig utløpsmåned (MM)"},
			{"(MM)","(MM)"},
			{"Please enter a valid expiry year (YY)","Tast inn gyldig utløpsår (ÅÅ)"},
			{"(YY)","(ÅÅ)"},
			{"Expiry date must be in the future","Utløpsdato må være frem i tid"},
			{"Please enter a valid 16 digit card number","Tast inn gyldig kortnummer, 16 siffer"},
			{"Please enter a valid CVV/CVC","Tast inn gyldig CVV/CVC"},
			{"Please enter a description for your card to help identify it","Tast inn korttype"},
			{"Please enter the full name of the card holder","Tast inn fullt navn, slik det står på kortet"},
			{"No Payment Details","Ingen betalingsinformasjon"},
			{"You have not registered a payment method for your account. This is required to use any public charge points. Would you like to enter this now?","Ingen betalingskort er registrert. Dette er nødvendig for å bruke offentlig tilgjengelige ladestasjoner. Ønsker du å registrere et betalingskort nå?"},
			{"Expired Payment Method","Betalingskort er utløpt"},
			{"Your primary payment method has expired and can no longer be used. This is required to use any public charge points. Would you like to add a new payment method?","Betalingskortet er utløpt, og kan ikke lenger benyttes.  Dette er nødvendig for å bruke offentlig tilgjengelige ladestasjoner. Ønsker du å registrere et nytt betalingskort nå?"},
			{"Please read the terms and conditions","Vennligst les vilkår og betingelser"},
			// Days of the week
			{"Monday","Mandag"},
			{"Tuesday","Tirsdag"},
			{"Wednesday","Onsdag"},
			{"Thursday","Torsdag"},
			{"Friday","Fredag"},
			{"Saturday","Lørdag"},
			{"Sunday","Søndag"},
			// Months
			{"January","Januar"},
			{"February","Februar"},
			{"March","Mars"},
			{"April","April"},
			{"May","Mai"},
			{"June","Juni"},
			{"July","Juli"},
			{"August","August"},
			{"September","September"},
			{"October","Oktober"},
			{"November","November"},
			{"December","Desember"},
			// End Months
			{"kWh","kWt"},
			{"User","Bruker"},
			{"Hubs","Huber"},
			{"Drivers","Bilførere"},
			{"Hosts","Verter"},
			{"Installers","Installatører"},
			{"Username","Brukernavn"},
			{"Phase","Fase"},
			{"Search","Søk"},
			{"Hub","Hub"},
			{"Host","Vert"},
			{"Installer","Installatør"},
			{"Stock","Lager"},
			{"Bay","Dokk"},
			{"Connected","Tilkoblet"},
			{"Control","Kontroll"},
			{"Usage","Bruk"},
			{"Open","Åpen"},
			{"Show","Vis mer"},
			{"Site","Ladested"},
			{"Options","Valg"},
			{"Save","Lagre"},
			{"Site Name","Stedsnavn"},
			{"Site Description","Stedsbeskrivelse"},
			{"Town","By"},
			{"Currency","Valuta"},
			{"Country","Land"},
			{"Latitude","Breddegrad"},
			{"Longitude","Lengdegrad"},
			{"Minutes","Minutter"},
			{"Limit by Time","Tidsgrense"},
			{"Limit by Cost","Beløpsgrense"},
			{"Phases","Faser"},
			{"Save Hub Details","Lagre hubinformasjon"},
			{"New Distribution Board","Ny fordelingstavle"},
			{"Name","Navn"},
			{"Rate","Styrke"},
			{"Driver","Bilfører"},
			{"Sessions","Økter"},
			{"Duration","Varighet"},
			{"(HH:MM)","(TT:MM)"},
			{"Email","ePost"},
			{"Mobile","Mobilnummer"},
			{"Submit","Send"},
			{"Title","Not used in Norwegian"},
			{"Address","Adresse"},
			{"Postcode","Postnummer"},
			{"County","Poststed"},
			{"Send password reset email","Send ePost for å tilbakestille passord"},
			{"View Usage","Se bruk"},
			{"Telephone","Telefon"},
			{"Chargers","Ladere"},
			{"Charger","Lader"},
			{"Max Amps","Maks Ampere"},
			{"Max","Maks"},
			{"Disable","Deaktiver"},
			{"Enable","Aktiver"},
			{"Public","Offentlig"},
			{"Private","Privat"},
			{"Enabled","Aktivert"},
			{"Disabled","Deaktivert"},
			{"Unknown","Ukjent"},
			{"Automatic","Automatisk"},
			{"Static","Statisk"},
			{"None","Ingen"},
			{"Single","En"},
			{"Three","Tre"},
			{"Amps","Ampere"},
			{"Delete","Slett"},
			{"Info","Info" },
			{"Cable Connected","Kabel tilkoblet" },
			{"Edit","Endre" },
			{"Success","Vellykket"},
			{"Failure","Mislykket"},
			{"Resume","Gjenoppta"},
			{"Pause","Pause"},
			{"Failed","Mislyktes" },
			{"Hide","Skjul"},
			{"Type","Type "},
			{"Site Supply","Strømforsyning" },
			{"Safety Notice","Sikkerhetsinfo"},
			{"Live","Operativ"},
			{"Bay Name","Dokk navn"},
			{"Please check your email to reset your password","Sjekk tilsendt ePost for å nullstille passordet"},
			// Message service
			{"Session Expired","Tidsavbrudd"},
			{"Your login session has expired - please sign in again","Økten er utløpt. Logg inn på nytt"},
			{"No Payment Method","Ingen betalingsmåte"},
			{"Returning to site select","Tilbake til valgt sted"},
			{"Please select your charging options","Vennligst foreta valg for lading"},
			{"Ready to Charge","Klar for lading"},
			{"Available (No EV)","Ledig (Ingen el-kjøretøy)"},
			{"Unable to start charging - please add a payment method.","Kan ikke starte lading. Legg til betalingsmåte"},
			{"Charging has resumed successfully.","Lading er gjenopptatt"},
			{"Under normal operation, your charging session will end when you unplug the charger. Would you like to force unlock the cable?","Ved normal drift vil ladeøkten stoppe når du kobler fra laderen. Vil du tvinge kabelen til å løse ut?"},
			{"Payment Method Expired","Betalingsmåte utløpt"},
			{"You do not have a valid payment method on record for charge points in this region. This is required in order to confirm your charging session. Would you like to add one now?","Du har ikke registrert en gyldig betalingsmåte for ladestasjoner i dette området. Det er nødvendig for å bekrefte din ladeøkt. Ønsker du å registrere en nå?"},
			{"Your payment method for charge points in this region has expired. You must update this in order to confirm your charging session. Would you like to update now?","Din betalingsmåte for ladestasjoner i dette området er utløpt. Du må oppdatere dette for å bekrefte din ladeøkt. Ønsker du å oppdatere nå?"},
			{"Loading charge history, please wait.","Laster ladehistorikk. Vennligst vent"},
			{"Position the QR code, on the side of the charger, in the window below to scan","Scan QR-koden, som du finner på siden av laderen"},
			{"Off-Peak Only","Kun ved lite trafikk"},
			{"Payment Testing","Betalingstest"},
			{"Select Card: ","Velg kort"},
			{"Expiry","Utløps"},
			{"This data was last updated over 5 minutes ago. Please use the refresh button to request an update.","Informasjonen ble oppdatert for mer enn 5 minutter siden. Trykk 'oppdater' for å laste på nytt"},
			// New ones
			{"Reset Schedule to Zero","Tilbakestill tidsplan til null"},
			{"This will reset the allocated amps for each charger to zero at all times. Please input your new schedule following this operation.","Dette vil tilbakestille tildelte Ampere for hver lader til null til enhver tid. Vennligst skriv inn din nye tidsplan etter denne operasjonen."},
			{"Confirm and Reset Schedule","Bekreft, og tilbakestill tidsplan"},
			{"This will evenly distribute the amps available between all chargers on site, overwriting any existing schedule. Please review your new schedule following this operation and make any necessary adjustments.","Dette vil fordele tilgjengelig Ampere jevnt mellom alle ladere på stedet, og vil overskrive enhver eksisterende tidsplan. Sjekk din nye tidsplan etter denne operasjonen og foreta nødvendige justeringer."},
			{"Maximise Schedule","Maksimer tidsplan"},
			{"This will apply the maximum amount of amps possible to each charger on site sequentially until all site supply is consumed, overwriting any existing schedule. Please review your new schedule following this operation and make any necessary adjustments.","Dette vil gi maksimal Ampere til hver lader på stedet sekvensielt inntil forsyningen er uttømt, og vil overskrive enhver eksisterende tidsplan. Sekk din nye tidsplan etter denne operasjonen og foreta nødvendige justeringer."},
			{"Failed to register user due to:","Klarte ikke å registrere bruker p.g.a.:"},
			{"Your host has allowed you to charge on this site free of charge.","Din vert har tillatt at du lader gratis på dette stedet"},
			{"Free charge","Gratis lading"},
			{"Unassign Charger","Lader ikke tilordnet"},
			{"Do you wish to unassign this charger from the distribution board?","Ønsker du å fjerne laderen fra fordelingstavlen?"},
			{"Resend Verification Email","Send ePost med bekreftelse på nytt"},
			{"Would you like to request a new verification email to the address {0}?","Ønsker du ePost med bekreftelse sendt på nytt til {0}?"},
			{"A new verification code has been sent to {0}.","En ny bekreftelseskode er sendt til {0}."},
			{"Unable to resend verification email. Are you connected to the internet?","Kan ikke sende ePost med bekreftelses på nytt. Er du koblet til internett?"},
			{"Please enter the email address associated with your account.","Skriv inn ePostadressen registrert på kontoen din"},
			{"Tap here to resend your verification email.","Trykk her for å sende ePost med bekreftelse på nytt"},
			{"Copied to Clipboard","Kopiert til utklippstavle"},
			{"The charger list has been copied to your clipboard. Please paste this into the fenlaTro Web Setup charger text input","Listen med ladere er kopiert til utklippstavlen. Vennligst lim denne inn i eoHubens tekstboks for nettoppsett av ladere "},
			{"Export Charger List","Eksporter liste over ladere"},
			{"Return to Stock","Tilbakefør til lager"},
			{"Do you wish to return this charger to stock? If this charger is still connected to an fenlaTro, it will no longer function as expected.","Vil du tilbakeføre denne laderen til lager? Dersom laderen fremdeles er tilknyttet en eo-Hub, vil den ikke lenger fungere som forventet"},
			{"You have no session options selected for this site. Without any session options, elbeNia users will not be able to confirm a charge. Please enable at least one session option to enable this site for app use.","Ingen alternativer for ladeøkt valgt for dette ladestedet. Uten øktalternativer vil elbeNia-brukere ikke kunne starte lading. Vennligst aktiver minst ett øktalternativ for å aktivere dette ladestedet for App-bruk."},
			{"Function Not Available","Funksjonen er ikke tilgjengelig"},
			{"The search function is not available to demo users as the data displayed has been anonymised.","Søkefunksjonen er ikke tilgjengelig for demo brukere da opplysningene som vises er anonymisert"},
			{"This operation is not available to demo users - please register an account using the elbeNia to use this feature. ","Denne handlingen er ikke tilgjengelig for demo brukere. Vennligst opprett en konto i eoAppen for å bruke denne funksjonen"},
			{"Demo Account","Demo-konto"},
        };

        /// <summary>
        /// Returns the current language's text for an English key, or the key itself when there is
        /// none. Trace: with the code "nb", "Sign In" finds the Bokmål entry and returns "Logg
        /// inn"; with "es", "Hub" returns "Centro"; with "fr", no pack exists and "Sign In" is
        /// returned exactly as passed. Nothing is cached between calls, so a change in the code
        /// reported by Utility.GetLanguageCode applies from the next lookup on.
        /// </summary>
        public static string translate(string text)
        {
            // The pack is resolved on every call rather than kept in a field, so no stored state
            // can go out of date. The cost is one language-code fetch and one switch per string,
            // repeated for each of the many calls in TestTranslation.
            var lp = getLanguagePack(Utility.GetLanguageCode());
            // A null pack means the code matched none of the switch cases. Skipping the lookup
            // then returns the text exactly as passed, and a null text comes back as null.
            if(lp!= null) {
                // Receives the value only when the lookup succeeds. On a miss TryGetValue sets it
                // to null, but that value is never returned; the input text is returned instead.
                string translated;
                // TryGetValue turns a missing key into the English fallback, where reading through
                // the indexer would throw KeyNotFoundException. A null text that reaches this line
                // makes the dictionary throw ArgumentNullException, so null passes through safely
                // only when no language pack is active.
                if (lp.TryGetValue(text, out translated))
                    return translated;
                else
                    return text;
            }
            else
                return text;
        }

        /// <summary>
        /// Maps a language code to one of the three static dictionaries and hands back that shared
        /// object itself, not a copy. A caller that changed the returned dictionary would therefore
        /// change every later lookup for that language.
        /// </summary>
        static Dictionary<string, string> getLanguagePack(string languageCode)
        {
            // A C# switch on a string compares ordinally and is case sensitive. "ES", "es-ES" and
            // "nb-NO" all miss and fall to default, and so does a null code, because no case label
            // is null. A code with a regional suffix or in upper case therefore gets no pack, and
            // its strings stay in English.
            switch (languageCode)
            {
                case "es":
                    return Spanish;
                // Each of the two Norwegian written standards has its own code and its own pack.
                // The code "no" is not a case label, so it returns null like any other unknown
                // code.
                case "nn":
                    return Nynorsk;
                case "nb":
                    return Bokmal;
                // Returning null rather than a dictionary is what translate tests for, and it
                // leads straight to the English fallback without attempting a lookup.
                default:
                    return null;
            }
        }

        /// <summary>
        /// Calls translate on a fixed list of strings and discards every result. It changes no
        /// state of its own and returns nothing a caller can check; its only observable effects are
        /// those of Utility.GetLanguageCode and of the first read of a pack field, which forces the
        /// three dictionaries to be built. A duplicate key in any pack would therefore surface here
        /// as TypeInitializationException. Each call repeats the whole lookup, including strings
        /// listed many times, such as "OK".
        /// </summary>
        public static void TestTranslation()
        {
            // Under "es" this returns "Última actualización"; under "nn" and "nb" it returns "Sist
            // oppdatert". The result is dropped, so the line only shows that the key resolves
            // without throwing.
            T.translate("Last Updated");
            // Returns "Hora de inicio" for "es" and "Starttid" for both Norwegian codes.
            T.translate("Start Time");
            // The Norwegian packs map "Status" to "Status". A hit and the fallback give the same
            // text here, so this line cannot show whether the key exists in those packs; under
            // "es" the hit is visible as "Estado".
            T.translate("Status");
            // Spanish gives "Potencia consumida", Nynorsk "Straumforbruk" and Bokmål
            // "Strømforbruk". The three packs are independent dictionaries that happen to share
            // most keys.
            T.translate("Power Used");
            // Yields "Precio estimado", "Førebels beløp" or "Foreløpig beløp" depending on the
            // code. It is a separate key from the "Estimated cost £" lookup further down, which
            // finds nothing.
            T.translate("Estimated Cost");
            // The whole sentence is one key, hashed and compared as a unit, so it must match a
            // pack key character for character apart from case. Spanish returns "Desenchufe para
            // terminar automáticamente la sesión" and Bokmål returns "Koble fra for å stanse
            // lading".
            T.translate("Unplug the car to automatically end the session");
            // Returns "Ajustes de sesión" under "es", "Fleire val" under "nn" and "Flere valg"
            // under "nb".
            T.translate("Session Options");
            // This string is not a key in any pack, so it comes back unchanged under every
            // language code. It takes the fallback path rather than a translation.
            T.translate("Greywater Commerce Centre");
            // Resolves to "Sólo cargar", "Berre lading" or "Kun lading".
            T.translate("Just Charge");
            // The next seven calls repeat the first seven lookups in the same order. A dictionary
            // read changes nothing, so the repeats return the same values as before unless the
            // language code has changed in between.
            T.translate("Last Updated");
            T.translate("Start Time");
            T.translate("Status");
            T.translate("Power Used");
            T.translate("Estimated Cost");
            T.translate("Unplug the car to automatically end the session");
            T.translate("Session Options");
            // This key has no final period. Adding a trailing period makes a separate key, and
            // under "nn" the two return different texts: "Hentar ladehistorikk, ver venleg vent"
            // for this form and "Laster ladehistorikk. Ver venleg og vent" for the dotted one.
            T.translate("Loading charge history, please wait");
            // Spanish gives "Volver", and both Norwegian packs give "Tilbake".
            T.translate("Return");
            // Spanish keeps "Total", which looks the same as a miss; the Norwegian packs return
            // "Totalt".
            T.translate("Total");
            T.translate("Start Time");
            // Returns "Ubicación" for "es", "Stad" for "nn" and "Sted" for "nb".
            T.translate("Location");
            // The space and the parentheses are part of the key. Spanish returns "Potencia(kWh)",
            // while both Norwegian packs return only "kWt", so the translated label is shorter
            // than the English.
            T.translate("Power (kWh)");
            // Gives "Precio" in Spanish and "Beløp" in both Norwegian packs.
            T.translate("Cost");
            // Nynorsk returns "Verten din har tillate at du lader gratis på denne staden" and
            // Bokmål returns "Din vert har tillatt at du lader gratis på dette stedet". Long keys
            // cost no more per lookup than short ones apart from hashing and comparing their
            // characters.
            T.translate("Your host has allowed you to charge on this site free of charge.");
            // Returns "Hora valle únicamente", "Berre ved lite trafikk" or "Kun ved lite trafikk".
            T.translate("Off-Peak Only");
            // The lower-case "option selected" still matches the key "No Option Selected" because
            // the comparer ignores case. It returns "No se ha seleccionado ninguna opción" under
            // "es", "Ingen val gjort" under "nn" and "Ingen valg foretatt" under "nb".
            T.translate("No option selected");
            // Matching covers the whole string only, with no prefix or word matching. "Rate" alone
            // would give "Alimentación" or "Styrke", but this longer string finds no key and is
            // returned unchanged.
            T.translate("Rate Timetable");
            // Gives "Cancelar" for Spanish and "Avbryt" for both Norwegian codes.
            T.translate("Cancel");
            // Returns "Confirmar", "Stadfest" or "Bekreft", one per pack.
            T.translate("Confirm");
            T.translate("Just Charge");
            // Returns "Cargar durante" under "es", "Ladd i" under "nn" and "Lade i" under "nb".
            // The "Charge For" call further down reaches the same entry because case is ignored.
            T.translate("Charge for");
            T.translate("Hours");
            // Both Norwegian packs give "Lading med energigrense", and Spanish gives "Potencia de
            // límite".
            T.translate("Limit Power");
            // Spanish maps "kWh" to the identical "kWh", while both Norwegian packs return "kWt".
            T.translate("kWh");
            // Resolves to "Importe máximo" in Spanish and "Lading med beløpsgrense" in both
            // Norwegian packs.
            T.translate("Limit Cost");
            // Gives "Carga ilimitada" under "es" and "Lading inntil manuell stopp" under "nn".
            T.translate("Charge by Time");
            // Placeholders survive unformatted. Spanish returns "Se cobrará {0} por {1} minutos
            // hasta desconexión", with both markers in the same order as in the English key.
            T.translate("You will be charged {0} per {1} minutes until disconnection");
            // If the caller formats the Spanish result "Precio por intervalo de {0} minutos: {1}"
            // with 15 and 2.00, it reads "Precio por intervalo de 15 minutos: 2.00". The
            // translated text keeps {0} for the length and {1} for the price, matching the
            // English.
            T.translate("Price per {0} minute interval: {1}");
            // There is no key for "Off-Peak" on its own; only "Off-Peak Only" exists, and no
            // partial match is made, so this comes back as English.
            T.translate("Off-Peak");
            // Like the line before, no pack has this key, so the input string is returned under
            // every code.
            T.translate("Peak");
            // Each of these identical calls redoes the same case-insensitive lookup and yields the
            // same text as the first "No option selected" call.
            T.translate("No option selected");
            T.translate("No option selected");
            // The lower-case "c" still hits the "Just Charge" entry because the comparer ignores
            // case, returning "Sólo cargar", "Berre lading" or "Kun lading".
            T.translate("Just charge");
            // Returns "No se ha determinado ninguna duración límite", "Tidsgrense ikkje vald" or
            // "Tidsgrense ikke valgt".
            T.translate("No time limit specified");
            // Spanish gives "Cargar durante {0} horas (total de {1})". Bokmål gives "Lading opptil
            // {0} timer ({1})": the word "total" is gone but {1} remains, so a caller's second
            // argument is still placed in the text.
            T.translate("Charge for {0} hours ({1} total)");
            // Gives "No se ha determinado ninguna potencia límite" in Spanish and "Ingen
            // energigrense oppgitt" in Bokmål.
            T.translate("No power limit specified");
            // The trailing space is part of the string passed in. No pack has this key in any
            // spacing, so every code returns it as passed, trailing space included.
            T.translate("Charge {0} (kWh) ");
            // Resolves to "Ingen beløpsgrense oppgjeve" under "nn" and "Ingen beløpsgrense
            // oppgitt" under "nb".
            T.translate("No cost specified");
            T.translate("Charge for {0} hours ({1} total)");
            // No pack has this key, so the English sentence is returned whatever the language
            // code.
            T.translate("Unable to estimate cost");
            T.translate("Unable to estimate cost");
            // "Estimated Cost" is a key, but the currency suffix makes this a different string
            // that matches nothing, so it is returned unchanged.
            T.translate("Estimated cost £");
            // Differs from the string two lines up only in letter case, so the comparer treats the
            // two as one key. Neither exists in any pack, and both come back as passed.
            T.translate("Unable to Estimate Cost");
            T.translate("Select EO Charger");
            // Spanish returns "Escanee el código QR", the same value it gives the shorter
            // "Position the QR code in the window below to scan". Two keys may share one value,
            // while the Norwegian packs give this key its own longer text.
            T.translate("Position the QR code, on the side of the charger, in the window below to scan");
            // Both Norwegian packs return "eller" in lower case. Values keep their own
            // capitalization whatever case the input had.
            T.translate("Or");
            // Returns "Buscar en mapa" for Spanish and "Finn i kart" for both Norwegian codes.
            T.translate("Find on Map");
            // LoginPage
            T.translate("Driver Email");
            // Gives "Contraseña" in Spanish and "Passord" in both Norwegian packs.
            T.translate("Password");
            // Spanish maps this and the separate key "Register" to the same "Registrarse". Nynorsk
            // returns "Ny brukar" and Bokmål "Ny bruker".
            T.translate("Sign Up");
            // Resolves to "Iniciar sesión" under "es" and "Logg inn" under "nn" and "nb".
            T.translate("Sign In");
            // Returns "Restablecer contraseña" or "Lage nytt passord". "Password Reset", with the
            // words reversed, is a different key with different values.
            T.translate("Reset Password");
            // The key ends in three ASCII periods, while the values use a single ellipsis
            // character, as in "Iniciando sesión…". Input typed with an ellipsis character instead
            // of three periods would miss and come back in English.
            T.translate("Signing in...");
            // Returns "Feil i innlogginga - sjekk e-postadressa" under "nn" and "Feil i innlogging
            // - sjekk ePostadresse" under "nb".
            T.translate("Error signing in - please verify your email");
            T.translate("Error signing in - unable to reach login server");
            T.translate("Error signing in - unknown username and password combination");
            // Spanish gives "Error en el inicio de sesión - por favor, introduzca su usuario y
            // contraseña". Each of the four sign-in errors is looked up as a whole sentence.
            T.translate("Error signing in - please enter your username and password");
            T.translate("Reset Password");
            // Nynorsk returns "Ynskjer du rettleiing for nytt passord sendt til denne
            // e-postadressa; {0}?", with the address placeholder left for the caller to fill.
            T.translate("Would you like to request a password reset email to the address {0}?");
            // Gives "Sí" in Spanish and "Ja" in both Norwegian packs.
            T.translate("Yes");
            // Returns "Contraseña restablecida" for Spanish and "Tilbakestill passord" for both
            // Norwegian codes.
            T.translate("Password Reset");
            // Bokmål returns "En ePost med veiledning for å lage nytt passord er sendt til {0}",
            // which moves {0} to the end of the sentence. Placeholder position may change between
            // languages as long as the number stays.
            T.translate("An email has been sent to {0} containing instructions on how to reset your password.");
            // Spanish returns "Vale"; the Norwegian packs return "OK", which differs from this
            // input only in case.
            T.translate("Ok");
            // SignUpPage
            T.translate("First Name");
            // Returns "Apellido", "Etternamn" or "Etternavn".
            T.translate("Last Name");
            // Returns "Correo electrónico" under "es", "e-post" under "nn" and "ePost" under "nb".
            T.translate("Email");
            T.translate("Password");
            // Gives "Confirmar contraseña", "Stadfest passord" or "Bekreft passord".
            T.translate("Confirm Password");
            // Both Norwegian packs return "Registrer", and Spanish returns "Registrarse", the same
            // as for "Sign Up".
            T.translate("Register");
            T.translate("Sign In");
            // Like "Signing in...", the key uses three periods, and Spanish returns "Generando
            // cuenta…" with an ellipsis character.
            T.translate("Creating Account...");
            T.translate("An unknown error occurred");
            // The {0} sits in the middle of the key and keeps the same place in the Spanish value
            // "Por favor, elija el sitio de carga que utilizará en el mapa arriba. {0}Toque la
            // marca…", so text the caller puts there still splits the two sentences.
            T.translate("Please select the charging site you will be using from the map above. {0}Tap the pin and site title to confirm your choice.");
            // Returns "Código QR o ubicación de búsqueda", "Skann QR-kode, eller søk etter
            // ladestad" or "Skann QR-kode, eller søk etter ladested".
            T.translate("QR code or search location");
            // Gives "Ajustes de carga" in Spanish, "Ladeval" in Nynorsk and "Ladevalg" in Bokmål.
            T.translate("Charge Options");
            T.translate("Just Charge");
            T.translate("Unable to refresh chargers at this time. Please check your network connection.");
            // Main Page
            T.translate("Just Charge");
            // Returns "Detalles de su cuenta", "Brukarinformasjon" or "Brukerinformasjon".
            T.translate("Account Details");
            // The lower-case "name" still matches the key "First Name", so this and the next call
            // return the same values as the capitalized forms.
            T.translate("First name");
            T.translate("Last name");
            T.translate("Email");
            T.translate("Return");
            // Gives "Finalizar sesión" in Spanish and "Logg ut" in both Norwegian packs.
            T.translate("Sign Out");
            // The trailing space is part of both this string and the pack key, so the lookup hits.
            // The values drop the space: Spanish returns "Seleccionar tarjeta:" and Bokmål "Velg
            // kort". Without the space the call would miss.
            T.translate("Select Card: ");
            // Returns "Detalles de pago" for Spanish and "Betalingsinformasjon" for both Norwegian
            // codes.
            T.translate("Payment Details");
            T.translate("Card Description");
            // Spanish returns "Fecha de caducidad", the same as for "Expiry Date", while both
            // Norwegian packs return "Utløps".
            T.translate("Expiry");
            T.translate("Update");
            // Returns "No hay método de pago registrado" in Spanish and "Ingen registrerte
            // betalingsmåte" in both Norwegian packs.
            T.translate("No Registered Payment Method");
            // Gives "Añadir nuevo" or "Legg til ny".
            T.translate("Add New");
            // No pack has this key; "Address" is a key but whole-string matching ignores it here,
            // so the English comes back.
            T.translate("Billing Address");
            // Neither address-line string is a key in any pack, so both lines return their input
            // under every code.
            T.translate("Address line one");
            T.translate("Address line two");
            // Returns "Ciudad" for Spanish and "By" for both Norwegian codes.
            T.translate("Town");
            T.translate("Address line one");
            //ChargePage
            T.translate("Back");
            T.translate("Confirm");
            T.translate("Session Options");
            // Resolves to "Desbloquear cable", "Løys ut kabel" or "Løs ut kabel".
            T.translate("Unlock Cable");
            // Returns "Pausar carga" for Spanish and "Pause lading" for both Norwegian codes.
            T.translate("Pause Charge");
            // Gives "Reanudar carga" or "Gjenoppta lading".
            T.translate("Resume Charge");
            // Spanish returns "Si confirma, usted acepta que se cobre el precio de la sesión", a
            // much shorter sentence than the key; lengths of key and value are unrelated.
            T.translate("By confirming you acknowledge that you will be charged for the cost of using this session");
            // Spanish returns "Por favor, espere {0}…" and Nynorsk "Ventar... {0}". The
            // placeholder moves within the text but keeps its number, so one caller argument fills
            // every language.
            T.translate("Waiting {0}");
            T.translate("Pause Charge");
            T.translate("Waiting {0}");
            T.translate("Waiting {0}");
            T.translate("Resume Charge");
            T.translate("Waiting {0}");
            // MenuPage
            T.translate("Pause Charge");
            T.translate("Unlock Cable");
            // Returns "Notificar problema", "Rapportera feil" or "Rapportere feil".
            T.translate("Report Fault");
            // Spanish returns the shorter "Condiciones", while Nynorsk gives "Vilkår og
            // føresetnader" and Bokmål "Vilkår og betingelser".
            T.translate("Terms and Conditions");
            T.translate("Privacy Policy");
            T.translate("Visit garraLin.com");
            T.translate("Sign Out");
            // Gives "Cerrar" in Spanish and "Lukk" in both Norwegian packs.
            T.translate("Close");
            // ChargingPage
            T.translate("Waiting {0}");
            T.translate("Pause Charge");
            T.translate("Waiting {0}");
            T.translate("Waiting {0}");
            T.translate("Resume Charge");
            T.translate("Waiting {0}");
            // Returns "Tipo de carga" for Spanish and "Type lading" for both Norwegian codes.
            T.translate("Charge Type");
            // Dups
            T.translate("Charge by Time");
            T.translate("You will be charged {0} per {1} minutes until disconnection");
            // End Dups
            T.translate("Limit Time");
            // The capital "F" still reaches the "Charge for" entry because case is ignored,
            // returning "Cargar durante", "Ladd i" or "Lade i".
            T.translate("Charge For");
            // Matches the "Hours" key despite the lower case. The values "Horas", "timar" and
            // "timer" come back as the pack stores them, not in the input's case.
            T.translate("hours");
            // Returns "Precio total" for Spanish and "Totalbeløp" for both Norwegian codes; the
            // identical call on the next line gives the same.
            T.translate("Total Cost");
            T.translate("Total Cost");
            // Gives "Potencia consumida en total", "Total energimengd" or "Total energimengde".
            T.translate("Total Power");
            T.translate("kWh");
            // AlertPage
            T.translate("Cancel");
            T.translate("Confirm");
            T.translate("By confirming you acknowledge that you will be charged for the cost of using this session");
            // Returns "Si confirma, usted acepta el inicio de esta sesión", "Eg stadfestar at eg
            // vil starta lading" or "Jeg bekrefter at jeg vil starte lading".
            T.translate("By confirming you acknowledge that you wish to begin this session");
            // The lower-case "settings" matches the "Account Settings" key, giving "Ajustes de
            // cuenta", "Brukarinstillingar" or "Brukerinstillinger".
            T.translate("Account settings");
            // Returns "Prueba de pago" for Spanish and "Betalingstest" for both Norwegian codes.
            T.translate("Payment Testing");
            // Gives "Historial de cargas" in Spanish and "Ladehistorikk" in both Norwegian packs.
            T.translate("Charge History");
            T.translate("Terms and Conditions");
            T.translate("Privacy Policy");
            T.translate("Visit garraLin.com");
            T.translate("Sign Out");
            T.translate("Close");
            // PaymentMethodPage
            T.translate("Enter a memorable name");
            // Returns "Introduzca exactamente como se muestra", "Namn, slik det står på kortet" or
            // "Navn, slik det står på kortet".
            T.translate("Enter exactly as shown");
            T.translate("Card Description");
            // Gives "Nombre del titular", "Namnet til korthaldar" or "Kortholders navn".
            T.translate("Name on Card");
            // Returns "Número de tarjeta" for Spanish and "Kortnummer" for both Norwegian codes.
            T.translate("Card Number");
            // Every pack maps "(MM)" to "(MM)", so the returned text is the same whether or not
            // the key is found.
            T.translate("(MM)");
            // Spanish returns "(AA)" and both Norwegian packs return "(ÅÅ)"; the parentheses are
            // part of the key and of each value.
            T.translate("(YY)");
            // Spanish keeps "CVV/CSC", while both Norwegian packs return "CVV/CVC", a different
            // label from the input.
            T.translate("CVV/CSC");
            // WaitingPage
            T.translate("Cancel");
            T.translate("Confirm");
            // Returns "Validando detalles de tarjeta", "Godkjenner kortdetaljar" or "Godkjenner
            // kortdetaljer".
            T.translate("Validating Card Details");
            // The final period is part of the key. Spanish returns "Registrando nuevo método de
            // pago." and both Norwegian packs "Registrerer ny betalingsmåte".
            T.translate("Registering new payment method.");
            // Spanish returns "Confirmando cambios de cuenta. Espere, por favor…" and Bokmål
            // "Oppdaterer endringer, vennligst vent".
            T.translate("Confirming changes to account, please wait.");
            // DaySelectionView
            T.translate("Peak Times");
            T.translate("Cancel");
            // Day names translate only when passed as these English words. "Monday" gives "Lunes"
            // under "es", "Måndag" under "nn" and "Mandag" under "nb".
            T.translate("Monday");
            T.translate("Tuesday");
            T.translate("Wednesday");
            T.translate("Thursday");
            T.translate("Friday");
            // Returns "Sábado", "Laurdag" or "Lørdag", the clearest case where the two Norwegian
            // packs differ for a day name.
            T.translate("Saturday");
            T.translate("Sunday");
            // No pack has this key, so it comes back in English while the seven day names above
            // are translated.
            T.translate("Bank Holiday");
            // WaitingDialog
            T.translate("Please read the terms and conditions");
            // Gives "Aceptar" in Spanish and "Godta" in both Norwegian packs; "Decline" on the
            // next line gives "Rechazar" or "Avvis".
            T.translate("Accept");
            T.translate("Decline");
            // MESSAGE SERVICE
            T.translate("Session Expired");
            // Spanish returns "Su sesión ha caducado - por favor, reinicie la sesión" and Bokmål
            // "Økten er utløpt. Logg inn på nytt".
            T.translate("Your login session has expired - please sign in again");
            // The upper-case "OK" matches the key "Ok" because case is ignored, so Spanish returns
            // "Vale" here just as for "Ok".
            T.translate("OK");
            // Returns "No hay método de pago", "Inga betalingsmåte" or "Ingen betalingsmåte".
            T.translate("No Payment Method");
            // Gives "Reiniciando a la selección de sitio", "Tilbake til vald stad" or "Tilbake til
            // valgt sted".
            T.translate("Returning to site select");
            T.translate("OK");
            // Returns "Duración no válida" for Spanish and "Ugyldig tid" for both Norwegian codes.
            T.translate("Invalid Time");
            T.translate("Please select a valid charge duration.");
            T.translate("OK");
            // Gives "Precio no válido" in Spanish and "Ugyldig beløp" in both Norwegian packs.
            T.translate("Invalid Cost");
            T.translate("Please select a valid charge cost.");
            T.translate("OK");
            // Returns "Potencia límite no válida" or "Ugyldig energigrense"; the next line's
            // message keeps its "(in kWh)" part inside the key.
            T.translate("Invalid Power Limit");
            T.translate("Please enter a valid power limit (in kWh).");
            T.translate("OK");
            // The exact key form, returning the same "No se ha seleccionado ninguna opción" as the
            // lower-case calls above.
            T.translate("No Option Selected");
            // Returns "Por favor, seleccione sus ajustes de carga", "Ver venleg og gjera val for
            // lading" or "Vennligst foreta valg for lading".
            T.translate("Please select your charging options");
            T.translate("OK");
            // Gives "Ningún cargador conectado", "Ingen lader tilkopla" or "Ingen lader
            // tilkoblet".
            T.translate("No Charger Connected");
            T.translate("Please ensure you are plugged in to the selected charge point and try again");
            T.translate("OK");
            // Returns "Punto de carga en uso", "Lader oppteke" or "Lader opptatt".
            T.translate("Charge Point In Use");
            T.translate("The selected charge point has been confirmed by another user");
            T.translate("OK");
            T.translate("Charge Point Offline");
            // Every pack has this long key, so each code returns its own sentence, for example
            // Bokmål's "Valgt lader er ikke tilgjengelig akkurat nå. Vennligst prøv igjen
            // senere…".
            T.translate("This charge point is currently offline. If your car is connected, please check this app later and confirm charge when it is back online. Your charge session will be free until this point.");
            T.translate("OK");
            // Gives "Código no válido" in Spanish and "Ugyldig QR-kode" in both Norwegian packs.
            // The same title and message pair appears three times, and each pass repeats the
            // lookups.
            T.translate("Invalid Code");
            T.translate("The scanned QR code is not a supported charging point.");
            T.translate("OK");
            T.translate("Invalid Code");
            T.translate("The scanned QR code is not a supported charging point.");
            T.translate("OK");
            // Returns "Actualmente desconectado", "Ikkje tilgjengeleg akkurat no" or "Ikke
            // tilgjengelig akkurat nå".
            T.translate("Currently Offline");
            // Returns "¿Desea guardar el código QR escaneado?", "Lagre QR-kode for seinare nytte?"
            // or "Lagre QR-kode for senere bruk?".
            T.translate("Would you like to save the scanned QR Code?");
            // Spanish stores "No" as "No", which cannot be told apart from a miss; both Norwegian
            // packs return "Nei".
            T.translate("No");
            T.translate("Yes");
            T.translate("Invalid Code");
            T.translate("The scanned QR code is not a supported charging point.");
            T.translate("OK");
            // Returns "Usuario no válido", "Ugyldig brukarnamn" or "Ugyldig brukernavn".
            T.translate("Invalid Username");
            T.translate("Please enter the email address associated with your account before resetting your password.");
            T.translate("Ok");
            T.translate("Reset Password");
            // Both this and the next identical call return "Contraseña restablecida" or
            // "Tilbakestill passord".
            T.translate("Password Reset");
            T.translate("Password Reset");
            T.translate("Unable to reset password at this time. Are you connected to the internet?");
            T.translate("Ok");
            // Gives "Registro finalizado" in Spanish and "Registrering ferdig" in both Norwegian
            // packs.
            T.translate("Registration Complete");
            T.translate("Please verify your email address and sign in.");
            T.translate("OK");
            // Returns "No hay resultados" for Spanish and "Ingen resultat" for both Norwegian
            // codes.
            T.translate("No Results Found");
            T.translate("No matching charge point or location has been found.");
            T.translate("Close");
            T.translate("No Results Found");
            // Spanish returns "Por favor, añada más texto de búsqueda." and both Norwegian packs
            // "For lite søketekst".
            T.translate("Please add more search text.");
            T.translate("Close");
            // Gives "Ningún cargador seleccionado", "Lader ikkje vald" or "Lader ikke valgt".
            T.translate("No Charger Selected");
            T.translate("Please select a site and charger before proceeding.");
            T.translate("OK");
            T.translate("No Charger Connected");
            T.translate("Please ensure you are plugged in to the selected charge point and try again");
            T.translate("OK");
            T.translate("Charge Point In Use");
            // Only the Spanish pack holds this key. "es" returns "El punto de carga seleccionado
            // ya está en uso", while "nn" and "nb" return the English sentence unchanged.
            T.translate("The selected charge point is already in use");
            T.translate("OK");
            // Returns "Punto de carga desconectado", "Lader ikkje tilgjengeleg" or "Lader ikke
            // tilgjengelig".
            T.translate("Charge Point Offline");
            T.translate("This charge point is currently offline. If your car is connected, please check this app later and confirm charge when it is back online. Your charge session will be free until this point.");
            T.translate("OK");
            T.translate("No Payment Method");
            // Spanish returns "No se pudo iniciar la carga - por favor, introduzca un método de
            // pago." and Bokmål "Kan ikke starte lading. Legg til betalingsmåte".
            T.translate("Unable to start charging - please add a payment method.");
            T.translate("OK");
            // These messages repeat without their titles. Each lookup stands alone, so a message
            // resolves the same with or without the title call before it.
            T.translate("Please ensure you are plugged in to the selected charge point and try again");
            T.translate("OK");
            T.translate("The selected charge point is already in use");
            T.translate("OK");
            T.translate("This charge point is currently offline. If your car is connected, please check this app later and confirm charge when it is back online. Your charge session will be free until this point.");
            T.translate("OK");
            T.translate("No Charger Selected");
            T.translate("Please select a site and charger before proceeding.");
            T.translate("OK");
            T.translate("Sign Out");
            // Returns "¿Desea finalizar su sesión?", "Ynskjer du å logga ut?" or "Ønsker du å
            // logge ut?".
            T.translate("Would you like to sign out?");
            T.translate("Yes");
            T.translate("No");
            T.translate("Pause Charge");
            // Gives "¿Desea pausar la carga?", "Vil du setja lading i pause?" or "Vil du sette
            // lading i pause?".
            T.translate("Would you like to pause charging?");
            T.translate("Yes");
            T.translate("No");
            // Returns "Carga pausada" in Spanish and "Lading i pause" in both Norwegian packs.
            T.translate("Charging Paused");
            // Spanish returns "Su carga se ha detenido. Por favor, desenchufe su véhiculo para
            // terminar su sesión.".
            T.translate("Charging has been paused. Please unplug your vehicle to end your session.");
            T.translate("OK");
            T.translate("Unable to Pause");
            T.translate("Unable to pause charging at this time. Please check your internet connection and try again.");
            T.translate("OK");
            T.translate("Resume Charge");
            // Returns "¿Desea reanudar la carga?" for Spanish and "Vil du gjenoppta lading?" for
            // both Norwegian codes.
            T.translate("Would you like to resume charging?");
            T.translate("Yes");
            T.translate("No");
            // Gives "Carga reanudada", "Lading gjenoppteke" or "Lading gjenopptatt".
            T.translate("Charging Resumed");
            // "Charging has resumed successfully." and "Charging has been resumed successfully."
            // are two separate keys. This one gives "La carga se ha reanudado correctamente" in
            // Spanish, while the other gives "Su carga se ha reanudado con éxito.".
            T.translate("Charging has resumed successfully.");
            T.translate("OK");
            T.translate("Unable to Resume");
            T.translate("Unable to resume charging at this time. Please check your internet connection and try again.");
            T.translate("OK");
            T.translate("Unlock Cable");
            // Returns "¿Desea forzar el desbloqueo del cable?", "Vil du tvinga kabel til å løysa
            // ut?" or "Vil du tvinge kabel til å løse ut?".
            T.translate("Would you like to force unlock the cable?");
            T.translate("Yes");
            T.translate("No");
            // Gives "Cable desbloqueado", "Kabel løyst ut" or "Kabel løst ut".
            T.translate("Cable Unlocked");
            T.translate("The cable has been unlocked successfully.");
            T.translate("OK");
            // Returns "Desbloqueo imposible", "Kan ikkje løyse ut kabel" or "Kan ikke løse ut
            // kabel".
            T.translate("Unable to Unlock");
            T.translate("Unable to unlock the cable at this time. Please check your internet connection and try again.");
            T.translate("OK");
            T.translate("Sign Out");
            T.translate("Would you like to sign out?");
            T.translate("Yes");
            T.translate("No");
            T.translate("Unlock Cable");
            // This longer key joins two sentences and has its own entry in every pack, separate
            // from "Would you like to force unlock the cable?". Spanish returns "En circunstancias
            // normales, su sesión de carga se terminará cuando desenchufe el cargador. ¿Desea
            // forzar el desbloqueo del cable?".
            T.translate("Under normal operation, your charging session will end when you unplug the charger. Would you like to force unlock the cable?");
            T.translate("Yes");
            T.translate("No");
            T.translate("Cable Unlocked");
            T.translate("The cable has been unlocked successfully.");
            T.translate("OK");
            T.translate("Unable to Unlock");
            T.translate("Unable to unlock the cable at this time. Please check your internet connection and try again.");
            T.translate("OK");
            // This pause, resume and sign-out sequence repeats lookups already made above. With an
            // unchanged language code, each call returns the same value as its earlier twin.
            T.translate("Pause Charge");
            T.translate("Would you like to pause charging?");
            T.translate("Yes");
            T.translate("No");
            T.translate("Charging Paused");
            T.translate("Charging has been paused. Please unplug your vehicle to end your session.");
            T.translate("OK");
            T.translate("Unable to Pause");
            T.translate("Unable to pause charging at this time. Please check your internet connection and try again.");
            T.translate("OK");
            T.translate("Resume Charge");
            T.translate("Would you like to resume charging?");
            T.translate("Yes");
            T.translate("No");
            T.translate("Charging Resumed");
            T.translate("Charging has resumed successfully.");
            T.translate("OK");
            T.translate("Unable to Resume");
            T.translate("Unable to resume charging at this time. Please check your internet connection and try again.");
            T.translate("OK");
			T.translate("Sign Out");
			T.translate("Would you like to sign out?");
			T.translate("Yes");
			T.translate("No");
            // Returns "Tarjeta guardada", "Kort lagra" or "Kort lagret".
            T.translate("Card Saved");
            // Spanish returns "Su nuevo método de pago se ha guardado con éxito." and Bokmål "Ditt
            // nye betalingskort er nå lagret".
            T.translate("Your new payment method has been saved succesfully.");
            T.translate("Ok");
            // Gives "Error de tarjeta" in Spanish and "Kortfeil" in both Norwegian packs; the same
            // title is looked up before each card message below.
            T.translate("Card Error");
            T.translate("Unable to save payment method. Are you connected to the internet?");
            T.translate("Ok");
            T.translate("Card Error");
            // Returns "Por favor, introduzca un mes de vencimiento válido (MM)", "Tast inn gyldig
            // utløpsmånad(MM)" or "Tast inn gyldig utløpsmåned (MM)".
            T.translate("Please enter a valid expiry month (MM)");
            T.translate("Ok");
            T.translate("Card Error");
            // Gives "La fecha de caducidad debe ser posterior a la actual", "Utløpsdato må vera
            // frami tid" or "Utløpsdato må være frem i tid".
            T.translate("Expiry date must be in the future");
            T.translate("Ok");
            T.translate("Card Error");
            // Spanish turns the "(YY)" hint into "(AA)" inside the message, and Bokmål returns
            // "Tast inn gyldig utløpsår (ÅÅ)".
            T.translate("Please enter a valid expiry year (YY)");
            T.translate("Ok");
            T.translate("Card Error");
            // The digit count is plain text inside the key. Spanish returns "Por favor, introduzca
            // un número de tarjeta válido de 16 dígitos" and both Norwegian packs "Tast inn gyldig
            // kortnummer, 16 siffer".
            T.translate("Please enter a valid 16 digit card number");
            T.translate("Ok");
            T.translate("Card Error");
            // Returns "Por favor, introduzca un código CVV/CVC" in Spanish and "Tast inn gyldig
            // CVV/CVC" in both Norwegian packs; the identical call three lines down gives the
            // same.
            T.translate("Please enter a valid CVV/CVC");
            T.translate("Ok");
            T.translate("Card Error");
            T.translate("Please enter a valid CVV/CVC");
            T.translate("Ok");
            T.translate("Card Error");
            // Spanish returns "Por favor, introduzca una descripción de su tarjeta para poder
            // identificarla", while both Norwegian packs give the shorter "Tast inn korttype".
            T.translate("Please enter a description for your card to help identify it");
            T.translate("Ok");
            T.translate("Card Error");
            // Returns "Por favor, introduzca el nombre y apellidos del titular de la tarjeta",
            // "Tast inn fullt namn, slik det står på kortet" or "Tast inn fullt navn, slik det
            // står på kortet".
            T.translate("Please enter the full name of the card holder");
            T.translate("Ok");
            // Gives "Reenviar correo electrónico de verificación", "Send e-post med stadfesting på
            // nytt" or "Send ePost med bekreftelse på nytt".
            T.translate("Resend Verification Email");
            // Spanish returns "¿Desea solicitar un correo electrónico de verificación a {0}?",
            // with the address placeholder kept for the caller.
            T.translate("Would you like to request a new verification email to the address {0}?");
            // Nynorsk returns "Ein ny stadfestingkode er send til {0}." and Bokmål "En ny
            // bekreftelseskode er sendt til {0}.", both keeping the final period and the
            // placeholder.
            T.translate("A new verification code has been sent to {0}.");
            // Spanish returns "No se puede volver a enviar el correo electrónico de verificación.
            // ¿Está conectado a internet?". After this last lookup the method ends without
            // returning anything.
            T.translate("Unable to resend verification email. Are you connected to the internet?");
		} // End Function
    }
}
