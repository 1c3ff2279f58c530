/*
 * Copies a native document-property record into managed strings. NewNative gets a handle from
 * selvemexif.dll, and DisposeNative releases it. In between, CopyFromNative calls the native
 * getters one at a time. Each getter fills a shared StringBuilder, whose text is then copied into
 * the public field of the same name. The class never stores the handle, so the caller owns it and
 * must keep it valid until copying is done. Fields start as empty strings and keep their last
 * copied values, so they stay readable after the native object is released.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace RENVAREL
{
    //---------------------------------------------------------------
    // Property Object Class
    //---------------------------------------------------------------
    public class Property
    {
        /// <summary>
        /// Used only to derive MAXCHARBUF; no call passes this value directly.
        /// </summary>
        const int MAXPROLEN = 256;
        /// <summary>
        /// 256 + 772 = 1028. This is the capacity of the shared StringBuilder and also the size
        /// passed to the longer text getters. For those calls, the size given to native code
        /// matches the builder's capacity.
        /// </summary>
        const int MAXCHARBUF = (MAXPROLEN + 772);
        /// <summary>
        /// Passed to the date, count and later property getters, and divided by 8 for the
        /// encryption flag. It is a quarter of the builder's capacity (256 of 1028), so these
        /// getters are given a smaller size than the buffer they receive.
        /// </summary>
        const int MAXDATABUF = 256;
        //---------------------------------------------------------------
        [DllImport("selvemexif.dll")]
        private static extern IntPtr SELVEMEX_NewProperty();
        /// <summary>
        /// Pairs with SELVEMEX_NewProperty. Each handle allocated there is freed here once.
        /// </summary>
        [DllImport("selvemexif.dll")]
        private static extern void SELVEMEX_DisposeProperty(IntPtr nativeProperty);
        /// <summary>
        /// Every getter below has this shape: the handle, a StringBuilder and a size bfsz. With
        /// CharSet.Unicode, the marshaller passes the builder as a writable UTF-16 buffer and reads
        /// the text back up to the first null after the call. The getters return void, so
        /// CopyFromNative gets no status and can only use what ends up in the buffer.
        /// </summary>
        [DllImport("selvemexif.dll", CharSet = CharSet.Unicode)]
        private static extern void SELVEMEX_Property_Get_title(IntPtr nativeProperty, StringBuilder buffer, uint bfsz);
        [DllImport("selvemexif.dll", CharSet = CharSet.Unicode)]
        private static extern void SELVEMEX_Property_Get_author(IntPtr nativeProperty, StringBuilder buffer, uint bfsz);
        [DllImport("selvemexif.dll", CharSet = CharSet.Unicode)]
        private static extern void SELVEMEX_Property_Get_keyword(IntPtr nativeProperty, StringBuilder buffer, uint bfsz);
        [DllImport("selvemexif.dll", CharSet = CharSet.Unicode)]
        private static extern void SELVEMEX_Property_Get_subject(IntPtr nativeProperty, StringBuilder buffer, uint bfsz);
        [DllImport("selvemexif.dll", CharSet = CharSet.Unicode)]
        private static extern void SELVEMEX_Property_Get_comment(IntPtr nativeProperty, StringBuilder buffer, uint bfsz);
        [DllImport("selvemexif.dll", CharSet = CharSet.Unicode)]
        private static extern void SELVEMEX_Property_Get_manager(IntPtr nativeProperty, StringBuilder buffer, uint bfsz);
        [DllImport("selvemexif.dll", CharSet = CharSet.Unicode)]
        private static extern void SELVEMEX_Property_Get_company(IntPtr nativeProperty, StringBuilder buffer, uint bfsz);
        [DllImport("selvemexif.dll", CharSet = CharSet.Unicode)]
        private static extern void SELVEMEX_Property_Get_category(IntPtr nativeProperty, StringBuilder buffer, uint bfsz);
        /// <summary>
        /// The date and time getters (createdate, lastprintdate, edittime, lastsavetime) deliver
        /// text, not a native date type, so no conversion happens at this boundary.
        /// </summary>
        [DllImport("selvemexif.dll", CharSet = CharSet.Unicode)]
        private static extern void SELVEMEX_Property_Get_createdate(IntPtr nativeProperty, StringBuilder buffer, uint bfsz);
        [DllImport("selvemexif.dll", CharSet = CharSet.Unicode)]
        private static extern void SELVEMEX_Property_Get_revision(IntPtr nativeProperty, StringBuilder buffer, uint bfsz);
        [DllImport("selvemexif.dll", CharSet = CharSet.Unicode)]
        private static extern void SELVEMEX_Property_Get_lastrevisor(IntPtr nativeProperty, StringBuilder buffer, uint bfsz);
        [DllImport("selvemexif.dll", CharSet = CharSet.Unicode)]
        private static extern void SELVEMEX_Property_Get_revisioncount(IntPtr nativeProperty, StringBuilder buffer, uint bfsz);
        [DllImport("selvemexif.dll", CharSet = CharSet.Unicode)]
        private static extern void SELVEMEX_Property_Get_lastprintdate(IntPtr nativeProperty, StringBuilder buffer, uint bfsz);
        [DllImport("selvemexif.dll", CharSet = CharSet.Unicode)]
        private static extern void SELVEMEX_Property_Get_edittime(IntPtr nativeProperty, StringBuilder buffer, uint bfsz);
        [DllImport("selvemexif.dll", CharSet = CharSet.Unicode)]
        private static extern void SELVEMEX_Property_Get_creator(IntPtr nativeProperty, StringBuilder buffer, uint bfsz);
        [DllImport("selvemexif.dll", CharSet = CharSet.Unicode)]
        private static extern void SELVEMEX_Property_Get_producer(IntPtr nativeProperty, StringBuilder buffer, uint bfsz);
        /// <summary>
        /// CopyFromNative calls this getter with MAXDATABUF/8, the smallest size any getter
        /// receives.
        /// </summary>
        [DllImport("selvemexif.dll", CharSet = CharSet.Unicode)]
        private static extern void SELVEMEX_Property_Get_encryptionflag(IntPtr nativeProperty, StringBuilder buffer, uint bfsz);
        [DllImport("selvemexif.dll", CharSet = CharSet.Unicode)]
        private static extern void SELVEMEX_Property_Get_slides(IntPtr nativeProperty, StringBuilder buffer, uint bfsz);
        [DllImport("selvemexif.dll", CharSet = CharSet.Unicode)]
        private static extern void SELVEMEX_Property_Get_paragraphs(IntPtr nativeProperty, StringBuilder buffer, uint bfsz);
        [DllImport("selvemexif.dll", CharSet = CharSet.Unicode)]
        private static extern void SELVEMEX_Property_Get_bytes(IntPtr nativeProperty, StringBuilder buffer, uint bfsz);
        [DllImport("selvemexif.dll", CharSet = CharSet.Unicode)]
        private static extern void SELVEMEX_Property_Get_notes(IntPtr nativeProperty, StringBuilder buffer, uint bfsz);
        [DllImport("selvemexif.dll", CharSet = CharSet.Unicode)]
        private static extern void SELVEMEX_Property_Get_presentation(IntPtr nativeProperty, StringBuilder buffer, uint bfsz);
        [DllImport("selvemexif.dll", CharSet = CharSet.Unicode)]
        private static extern void SELVEMEX_Property_Get_doctype(IntPtr nativeProperty, StringBuilder buffer, uint bfsz);
        [DllImport("selvemexif.dll", CharSet = CharSet.Unicode)]
        private static extern void SELVEMEX_Property_Get_lastsavetime(IntPtr nativeProperty, StringBuilder buffer, uint bfsz);
        /// <summary>
        /// Owner and every getter declared after it are called with MAXDATABUF in CopyFromNative.
        /// </summary>
        [DllImport("selvemexif.dll", CharSet = CharSet.Unicode)]
        private static extern void SELVEMEX_Property_Get_owner(IntPtr nativeProperty, StringBuilder buffer, uint bfsz);
        [DllImport("selvemexif.dll", CharSet = CharSet.Unicode)]
        private static extern void SELVEMEX_Property_Get_abstract(IntPtr nativeProperty, StringBuilder buffer, uint bfsz);
        [DllImport("selvemexif.dll", CharSet = CharSet.Unicode)]
        private static extern void SELVEMEX_Property_Get_account(IntPtr nativeProperty, StringBuilder buffer, uint bfsz);
        [DllImport("selvemexif.dll", CharSet = CharSet.Unicode)]
        private static extern void SELVEMEX_Property_Get_address(IntPtr nativeProperty, StringBuilder buffer, uint bfsz);
        [DllImport("selvemexif.dll", CharSet = CharSet.Unicode)]
        private static extern void SELVEMEX_Property_Get_attachments(IntPtr nativeProperty, StringBuilder buffer, uint bfsz);
        [DllImport("selvemexif.dll", CharSet = CharSet.Unicode)]
        private static extern void SELVEMEX_Property_Get_authorization(IntPtr nativeProperty, StringBuilder buffer, uint bfsz);
        [DllImport("selvemexif.dll", CharSet = CharSet.Unicode)]
        private static extern void SELVEMEX_Property_Get_bill_to(IntPtr nativeProperty, StringBuilder buffer, uint bfsz);
        [DllImport("selvemexif.dll", CharSet = CharSet.Unicode)]
        private static extern void SELVEMEX_Property_Get_blind_copy(IntPtr nativeProperty, StringBuilder buffer, uint bfsz);
        [DllImport("selvemexif.dll", CharSet = CharSet.Unicode)]
        private static extern void SELVEMEX_Property_Get_carbon_copy(IntPtr nativeProperty, StringBuilder buffer, uint bfsz);
        [DllImport("selvemexif.dll", CharSet = CharSet.Unicode)]
        private static extern void SELVEMEX_Property_Get_checked_by(IntPtr nativeProperty, StringBuilder buffer, uint bfsz);
        [DllImport("selvemexif.dll", CharSet = CharSet.Unicode)]
        private static extern void SELVEMEX_Property_Get_client(IntPtr nativeProperty, StringBuilder buffer, uint bfsz);
        [DllImport("selvemexif.dll", CharSet = CharSet.Unicode)]
        private static extern void SELVEMEX_Property_Get_department(IntPtr nativeProperty, StringBuilder buffer, uint bfsz);
        [DllImport("selvemexif.dll", CharSet = CharSet.Unicode)]
        private static extern void SELVEMEX_Property_Get_descriptive_name(IntPtr nativeProperty, StringBuilder buffer, uint bfsz);
        [DllImport("selvemexif.dll", CharSet = CharSet.Unicode)]
        private static extern void SELVEMEX_Property_Get_descriptive_type(IntPtr nativeProperty, StringBuilder buffer, uint bfsz);
        [DllImport("selvemexif.dll", CharSet = CharSet.Unicode)]
        private static extern void SELVEMEX_Property_Get_destination(IntPtr nativeProperty, StringBuilder buffer, uint bfsz);
        [DllImport("selvemexif.dll", CharSet = CharSet.Unicode)]
        private static extern void SELVEMEX_Property_Get_disposition(IntPtr nativeProperty, StringBuilder buffer, uint bfsz);
        [DllImport("selvemexif.dll", CharSet = CharSet.Unicode)]
        private static extern void SELVEMEX_Property_Get_division(IntPtr nativeProperty, StringBuilder buffer, uint bfsz);
        [DllImport("selvemexif.dll", CharSet = CharSet.Unicode)]
        private static extern void SELVEMEX_Property_Get_document_number(IntPtr nativeProperty, StringBuilder buffer, uint bfsz);
        [DllImport("selvemexif.dll", CharSet = CharSet.Unicode)]
        private static extern void SELVEMEX_Property_Get_editor(IntPtr nativeProperty, StringBuilder buffer, uint bfsz);
        [DllImport("selvemexif.dll", CharSet = CharSet.Unicode)]
        private static extern void SELVEMEX_Property_Get_forward_to(IntPtr nativeProperty, StringBuilder buffer, uint bfsz);
        [DllImport("selvemexif.dll", CharSet = CharSet.Unicode)]
        private static extern void SELVEMEX_Property_Get_group(IntPtr nativeProperty, StringBuilder buffer, uint bfsz);
        [DllImport("selvemexif.dll", CharSet = CharSet.Unicode)]
        private static extern void SELVEMEX_Property_Get_language(IntPtr nativeProperty, StringBuilder buffer, uint bfsz);
        [DllImport("selvemexif.dll", CharSet = CharSet.Unicode)]
        private static extern void SELVEMEX_Property_Get_mail_stop(IntPtr nativeProperty, StringBuilder buffer, uint bfsz);
        [DllImport("selvemexif.dll", CharSet = CharSet.Unicode)]
        private static extern void SELVEMEX_Property_Get_matter(IntPtr nativeProperty, StringBuilder buffer, uint bfsz);
        [DllImport("selvemexif.dll", CharSet = CharSet.Unicode)]
        private static extern void SELVEMEX_Property_Get_office(IntPtr nativeProperty, StringBuilder buffer, uint bfsz);
        [DllImport("selvemexif.dll", CharSet = CharSet.Unicode)]
        private static extern void SELVEMEX_Property_Get_project(IntPtr nativeProperty, StringBuilder buffer, uint bfsz);
        [DllImport("selvemexif.dll", CharSet = CharSet.Unicode)]
        private static extern void SELVEMEX_Property_Get_publisher(IntPtr nativeProperty, StringBuilder buffer, uint bfsz);
        [DllImport("selvemexif.dll", CharSet = CharSet.Unicode)]
        private static extern void SELVEMEX_Property_Get_purpose(IntPtr nativeProperty, StringBuilder buffer, uint bfsz);
        [DllImport("selvemexif.dll", CharSet = CharSet.Unicode)]
        private static extern void SELVEMEX_Property_Get_received_from(IntPtr nativeProperty, StringBuilder buffer, uint bfsz);
        [DllImport("selvemexif.dll", CharSet = CharSet.Unicode)]
        private static extern void SELVEMEX_Property_Get_recorded_by(IntPtr nativeProperty, StringBuilder buffer, uint bfsz);
        [DllImport("selvemexif.dll", CharSet = CharSet.Unicode)]
        private static extern void SELVEMEX_Property_Get_recorded_date(IntPtr nativeProperty, StringBuilder buffer, uint bfsz);
        [DllImport("selvemexif.dll", CharSet = CharSet.Unicode)]
        private static extern void SELVEMEX_Property_Get_reference(IntPtr nativeProperty, StringBuilder buffer, uint bfsz);
        [DllImport("selvemexif.dll", CharSet = CharSet.Unicode)]
        private static extern void SELVEMEX_Property_Get_revision_date(IntPtr nativeProperty, StringBuilder buffer, uint bfsz);
        [DllImport("selvemexif.dll", CharSet = CharSet.Unicode)]
        private static extern void SELVEMEX_Property_Get_revision_notes(IntPtr nativeProperty, StringBuilder buffer, uint bfsz);
        [DllImport("selvemexif.dll", CharSet = CharSet.Unicode)]
        private static extern void SELVEMEX_Property_Get_section(IntPtr nativeProperty, StringBuilder buffer, uint bfsz);
        [DllImport("selvemexif.dll", CharSet = CharSet.Unicode)]
        private static extern void SELVEMEX_Property_Get_security(IntPtr nativeProperty, StringBuilder buffer, uint bfsz);
        [DllImport("selvemexif.dll", CharSet = CharSet.Unicode)]
        private static extern void SELVEMEX_Property_Get_source(IntPtr nativeProperty, StringBuilder buffer, uint bfsz);
        [DllImport("selvemexif.dll", CharSet = CharSet.Unicode)]
        private static extern void SELVEMEX_Property_Get_status(IntPtr nativeProperty, StringBuilder buffer, uint bfsz);
        [DllImport("selvemexif.dll", CharSet = CharSet.Unicode)]
        private static extern void SELVEMEX_Property_Get_telephone_number(IntPtr nativeProperty, StringBuilder buffer, uint bfsz);
        [DllImport("selvemexif.dll", CharSet = CharSet.Unicode)]
        private static extern void SELVEMEX_Property_Get_typist(IntPtr nativeProperty, StringBuilder buffer, uint bfsz);
        [DllImport("selvemexif.dll", CharSet = CharSet.Unicode)]
        private static extern void SELVEMEX_Property_Get_version_date(IntPtr nativeProperty, StringBuilder buffer, uint bfsz);
        [DllImport("selvemexif.dll", CharSet = CharSet.Unicode)]
        private static extern void SELVEMEX_Property_Get_version_notes(IntPtr nativeProperty, StringBuilder buffer, uint bfsz);
        [DllImport("selvemexif.dll", CharSet = CharSet.Unicode)]
        private static extern void SELVEMEX_Property_Get_version_number(IntPtr nativeProperty, StringBuilder buffer, uint bfsz);
        //--------------
        internal IntPtr NewNative()
        {
            // The handle is not stored on this object, and the method uses no field. Whoever calls
            // it owns the returned value and must pass it once to DisposeNative, after any
            // CopyFromNative call that reads it.
            return SELVEMEX_NewProperty();
        }
        internal void DisposeNative(IntPtr nativeProperty)
        {
            // Uses no field of this object, so values already copied by CopyFromNative survive the
            // release. The same handle must not be passed to CopyFromNative afterwards.
            SELVEMEX_DisposeProperty(nativeProperty);
        }
        //--------------
        // CopyFromNative sets the property variable values
        //--------------
        internal void CopyFromNative(IntPtr nativeProperty)
        {
            // One builder with capacity 1028 is reused for every getter instead of allocating one
            // per property. Clearing Length does not shrink the capacity, so each getter receives
            // the same 1028-character buffer whatever size argument is passed alongside it.
            StringBuilder sb = new StringBuilder(MAXCHARBUF);

            // Title
            sb.Length = 0;
            // Each property follows the same three steps. Clearing Length first means the
            // marshaller hands native code an empty string, so no earlier field's text is passed
            // in, and a getter that writes nothing yields "". ToString then copies the result into
            // a new string, so the field keeps its value when the builder is cleared for the next
            // property.
            SELVEMEX_Property_Get_title(nativeProperty, sb, MAXCHARBUF);
            title = sb.ToString();

            // Author
            sb.Length = 0;
            SELVEMEX_Property_Get_author(nativeProperty, sb, MAXCHARBUF);
            author = sb.ToString();

            // Keyword
            sb.Length = 0;
            SELVEMEX_Property_Get_keyword(nativeProperty, sb, MAXCHARBUF);
            keyword = sb.ToString();

            // Subject
            sb.Length = 0;
            SELVEMEX_Property_Get_subject(
                    nativeProperty, sb, MAXCHARBUF);
            subject = sb.ToString();

            // Comment
            sb.Length = 0;
            SELVEMEX_Property_Get_comment(nativeProperty, sb, MAXCHARBUF);
            comment = sb.ToString();

            // Manager
            sb.Length = 0;
            SELVEMEX_Property_Get_manager(nativeProperty, sb, MAXCHARBUF);
            manager = sb.ToString();

            // Company
            sb.Length = 0;
            SELVEMEX_Property_Get_company(nativeProperty, sb, MAXCHARBUF);
            company = sb.ToString();

            // Category
            sb.Length = 0;
            SELVEMEX_Property_Get_category(nativeProperty, sb, MAXCHARBUF);
            category = sb.ToString();

            // Create Date
            sb.Length = 0;
            // Create date gets MAXDATABUF instead of MAXCHARBUF. The getter is told 256 while the
            // builder still holds 1028, so any limit the getter applies from bfsz is 256. The same
            // holds for every later call that passes MAXDATABUF.
            SELVEMEX_Property_Get_createdate(nativeProperty, sb, MAXDATABUF);
            createdate = sb.ToString();

            // Revision
            sb.Length = 0;
            // Revision goes back to MAXCHARBUF (1028) even though it sits between MAXDATABUF
            // calls; the size is chosen per property, not by position in the sequence.
            SELVEMEX_Property_Get_revision(
                  nativeProperty, sb, MAXCHARBUF);
            revision = sb.ToString();

            // Last revisor
            sb.Length = 0;
            SELVEMEX_Property_Get_lastrevisor(
                    nativeProperty, sb, MAXCHARBUF);
            lastrevisor = sb.ToString();

            // Revision Count
            sb.Length = 0;
            // The revision count is stored as text like every other property. Nothing here parses
            // it as a number, so callers that need an integer must convert revisioncount
            // themselves.
            SELVEMEX_Property_Get_revisioncount(
                            nativeProperty, sb, MAXDATABUF);
            revisioncount = sb.ToString();

            // Last Print Date
            sb.Length = 0;
            SELVEMEX_Property_Get_lastprintdate(
                        nativeProperty, sb, MAXDATABUF);
            lastprintdate = sb.ToString();

            // Edit time
            sb.Length = 0;
            SELVEMEX_Property_Get_edittime(
                            nativeProperty, sb, MAXDATABUF);
            edittime = sb.ToString();

            // Creator
            sb.Length = 0;
            // Creator and producer use MAXCHARBUF again after the date-sized edittime call.
            SELVEMEX_Property_Get_creator(nativeProperty, sb, MAXCHARBUF);
            creator = sb.ToString();

            // Producer
            sb.Length = 0;
            SELVEMEX_Property_Get_producer(
                            nativeProperty, sb, MAXCHARBUF);
            producer = sb.ToString();

            // Encryption Flag
            sb.Length = 0;
            // MAXDATABUF/8 is integer division: 256 / 8 = 32, the smallest size passed to any
            // getter in this method.
            SELVEMEX_Property_Get_encryptionflag(
                            nativeProperty, sb, MAXDATABUF/8);
            encryptionflag = sb.ToString();

            // Slides
            sb.Length = 0;
            // Slides, paragraphs, bytes and notes are kept as the getter's text without parsing.
            // If the getter writes nothing, the field becomes an empty string, not zero.
            SELVEMEX_Property_Get_slides(
                            nativeProperty, sb, MAXDATABUF);
            slides = sb.ToString();

            // Pargraphs
            sb.Length = 0;
            SELVEMEX_Property_Get_paragraphs(
                              nativeProperty, sb, MAXDATABUF);
            paragraphs = sb.ToString();

            // Bytes
            sb.Length = 0;
            SELVEMEX_Property_Get_bytes(
                      nativeProperty, sb, MAXDATABUF);
            bytes = sb.ToString();

            // Notes
            sb.Length = 0;
            SELVEMEX_Property_Get_notes(nativeProperty, sb, MAXDATABUF);
            notes = sb.ToString();

            // Presentation
            sb.Length = 0;
            // Presentation is the last getter given MAXCHARBUF; from doctype onward every call
            // passes MAXDATABUF.
            SELVEMEX_Property_Get_presentation(
                              nativeProperty, sb, MAXCHARBUF);
            presentation = sb.ToString();

            // Document Type
            sb.Length = 0;
            SELVEMEX_Property_Get_doctype(
                              nativeProperty, sb, MAXDATABUF);
            doctype = sb.ToString();

            // Last Save Time
            sb.Length = 0;
            // Like createdate and lastprintdate, this timestamp is kept exactly as the getter
            // writes it. No date parsing happens here, so any change in the native text format
            // passes straight through to the field.
            SELVEMEX_Property_Get_lastsavetime(
                              nativeProperty, sb, MAXDATABUF);
            lastsavetime = sb.ToString();

            //------------
            // New DMCPRINT properties
            //------------

            // Owner
            sb.Length = 0;
            // From here on every property uses MAXDATABUF, and each block depends only on the
            // handle and the cleared builder. Adding a property means declaring its getter and a
            // field and adding one more clear, call and copy block anywhere in the sequence.
            SELVEMEX_Property_Get_owner(
                          nativeProperty, sb, MAXDATABUF);
            owner = sb.ToString();

            // Abstract
            sb.Length = 0;
            SELVEMEX_Property_Get_abstract(
                          nativeProperty, sb, MAXDATABUF);
            // The field is abstractProp because abstract is a reserved word in C# and cannot name
            // a field.
            abstractProp = sb.ToString();

            // Account
            sb.Length = 0;
            SELVEMEX_Property_Get_account(
                         nativeProperty, sb, MAXDATABUF);
            account = sb.ToString();

            // Address
            sb.Length = 0;
            SELVEMEX_Property_Get_address(
                          nativeProperty, sb, MAXDATABUF);
            address = sb.ToString();

            // Attachments
            sb.Length = 0;
            SELVEMEX_Property_Get_attachments(
                            nativeProperty, sb, MAXDATABUF);
            attachments = sb.ToString();

            // Authorization
            sb.Length = 0;
            SELVEMEX_Property_Get_authorization(
                              nativeProperty, sb, MAXDATABUF);
            authorization = sb.ToString();

            // Bill To
            sb.Length = 0;
            SELVEMEX_Property_Get_bill_to(
                        nativeProperty, sb, MAXDATABUF);
            bill_to = sb.ToString();

            // Blind Copy
            sb.Length = 0;
            SELVEMEX_Property_Get_blind_copy(
                            nativeProperty, sb, MAXDATABUF);
            blind_copy = sb.ToString();

            // Carbon Copy
            sb.Length = 0;
            SELVEMEX_Property_Get_carbon_copy(
                            nativeProperty, sb, MAXDATABUF);
            carbon_copy = sb.ToString();

            // Check By
            sb.Length = 0;
            SELVEMEX_Property_Get_checked_by(
                            nativeProperty, sb, MAXDATABUF);
            checked_by = sb.ToString();

            // Client
            sb.Length = 0;
            SELVEMEX_Property_Get_client(
                      nativeProperty, sb, MAXDATABUF);
            client = sb.ToString();

            // Department
            sb.Length = 0;
            SELVEMEX_Property_Get_department(
                            nativeProperty, sb, MAXDATABUF);
            department = sb.ToString();

            // Descriptive_name
            sb.Length = 0;
            SELVEMEX_Property_Get_descriptive_name(
                               nativeProperty, sb, MAXDATABUF);
            descriptive_name = sb.ToString();

            // Descriptive_type
            sb.Length = 0;
            SELVEMEX_Property_Get_descriptive_type(
                               nativeProperty, sb, MAXDATABUF);
            descriptive_type = sb.ToString();

            // Destination
            sb.Length = 0;
            SELVEMEX_Property_Get_destination(
                          nativeProperty, sb, MAXDATABUF);
            destination = sb.ToString();

            // Disposition
            sb.Length = 0;
            SELVEMEX_Property_Get_disposition(
                              nativeProperty, sb, MAXDATABUF);
            disposition = sb.ToString();

            // Division
            sb.Length = 0;
            SELVEMEX_Property_Get_division(
                          nativeProperty, sb, MAXDATABUF);
            division = sb.ToString();

            // Document Number
            sb.Length = 0;
            SELVEMEX_Property_Get_document_number(
                             nativeProperty, sb, MAXDATABUF);
            document_number = sb.ToString();

            // Editor
            sb.Length = 0;
            SELVEMEX_Property_Get_editor(
                          nativeProperty, sb, MAXDATABUF);
            editor = sb.ToString();

            // Forward To
            sb.Length = 0;
            SELVEMEX_Property_Get_forward_to(
                             nativeProperty, sb, MAXDATABUF);
            forward_to = sb.ToString();

            // Group
            sb.Length = 0;
            // Unlike abstract, group is only a contextual keyword in query expressions, so it can
            // name a field directly.
            SELVEMEX_Property_Get_group(
                     nativeProperty, sb, MAXDATABUF);
            group = sb.ToString();

            // Language
            sb.Length = 0;
            SELVEMEX_Property_Get_language(
                          nativeProperty, sb, MAXDATABUF);
            language = sb.ToString();

            // Mail Stop
            sb.Length = 0;
            SELVEMEX_Property_Get_mail_stop(
                           nativeProperty, sb, MAXDATABUF);
            mail_stop = sb.ToString();

            // Matter
            sb.Length = 0;
            SELVEMEX_Property_Get_matter(
                        nativeProperty, sb, MAXDATABUF);
            matter = sb.ToString();

            // Office
            sb.Length = 0;
            SELVEMEX_Property_Get_office(
                        nativeProperty, sb, MAXDATABUF);
            office = sb.ToString();

            // Project
            sb.Length = 0;
            SELVEMEX_Property_Get_project(
                         nativeProperty, sb, MAXDATABUF);
            project = sb.ToString();

            // Publisher
            sb.Length = 0;
            SELVEMEX_Property_Get_publisher(
                            nativeProperty, sb, MAXDATABUF);
            publisher = sb.ToString();

            // Purpose
            sb.Length = 0;
            SELVEMEX_Property_Get_purpose(
                          nativeProperty, sb, MAXDATABUF);
            purpose = sb.ToString();

            // Received From
            sb.Length = 0;
            SELVEMEX_Property_Get_received_from(
                               nativeProperty, sb, MAXDATABUF);
            received_from = sb.ToString();

            // Recorded By
            sb.Length = 0;
            SELVEMEX_Property_Get_recorded_by(
                             nativeProperty, sb, MAXDATABUF);
            recorded_by = sb.ToString();

            // Recorded Date
            sb.Length = 0;
            // Recorded, revision and version dates below are kept as plain text read with a size
            // of 256, like the earlier dates.
            SELVEMEX_Property_Get_recorded_date(
                              nativeProperty, sb, MAXDATABUF);
            recorded_date = sb.ToString();

            // Reference
            sb.Length = 0;
            SELVEMEX_Property_Get_reference(
                           nativeProperty, sb, MAXDATABUF);
            reference = sb.ToString();

            // Revision Date
            sb.Length = 0;
            SELVEMEX_Property_Get_revision_date(
                               nativeProperty, sb, MAXDATABUF);
            revision_date = sb.ToString();

            // Revision Notes
            sb.Length = 0;
            SELVEMEX_Property_Get_revision_notes(
                               nativeProperty, sb, MAXDATABUF);
            revision_notes = sb.ToString();

            // Section
            sb.Length = 0;
            SELVEMEX_Property_Get_section(
                           nativeProperty, sb, MAXDATABUF);
            section = sb.ToString();

            // Security
            sb.Length = 0;
            SELVEMEX_Property_Get_security(
                          nativeProperty, sb, MAXDATABUF);
            security = sb.ToString();

            // Source
            sb.Length = 0;
            SELVEMEX_Property_Get_source(
                      nativeProperty, sb, MAXDATABUF);
            source = sb.ToString();

            // Status
            sb.Length = 0;
            SELVEMEX_Property_Get_status(
                      nativeProperty, sb, MAXDATABUF);
            status = sb.ToString();

            // Telephone Number
            sb.Length = 0;
            SELVEMEX_Property_Get_telephone_number(
                               nativeProperty, sb, MAXDATABUF);
            telephone_number = sb.ToString();

            // Typist
            sb.Length = 0;
            SELVEMEX_Property_Get_typist(
                        nativeProperty, sb, MAXDATABUF);
            typist = sb.ToString();

            // Version Date
            sb.Length = 0;
            SELVEMEX_Property_Get_version_date(
                           nativeProperty, sb, MAXDATABUF);
            version_date = sb.ToString();

            // Version Notes
            sb.Length = 0;
            SELVEMEX_Property_Get_version_notes(
                             nativeProperty, sb, MAXDATABUF);
            version_notes = sb.ToString();

            // Version Number
            sb.Length = 0;
            SELVEMEX_Property_Get_version_number(
                             nativeProperty, sb, MAXDATABUF);
            // Last step. Every field assigned in this method is overwritten on each call, so
            // values from a previous copy are replaced, not merged.
            version_number = sb.ToString();
        }

        //--------------
        // Property Variables
        //--------------
        public string title = "";
        /// <summary>
        /// The title field and every field below start as empty strings, so reading one before
        /// CopyFromNative gives "" rather than null. CopyFromNative assigns each of them on every
        /// call.
        /// </summary>
        public string author = "";
        public string keyword = "";
        public string subject = "";
        public string comment = "";
        public string manager = "";
        public string company = "";
        public string category = "";
        /// <summary>
        /// Holds the create date as raw text; its getter was told a size of 256 rather than 1028.
        /// </summary>
        public string createdate = "";
        public string revision = "";
        public string lastrevisor = "";
        public string revisioncount = "";
        public string lastprintdate = "";
        public string edittime = "";
        public string creator = "";
        public string producer = "";
        /// <summary>
        /// Holds the text written into the call given a size of 32; it stays a string, so callers
        /// decide how to interpret it.
        /// </summary>
        public string encryptionflag = "";
        public string slides = "";
        public string paragraphs = "";
        public string bytes = "";
        public string notes = "";
        public string presentation = "";
        public string doctype = "";
        public string lastsavetime = "";
        /// <summary>
        /// Owner through version_number are filled by the getters declared after lastsavetime, each
        /// called with a size of 256.
        /// </summary>
        public string owner = "";
        /// <summary>
        /// Its name differs from the getter SELVEMEX_Property_Get_abstract, so a search by property
        /// name needs both spellings.
        /// </summary>
        public string abstractProp = "";
        public string account = "";
        public string address = "";
        public string attachments = "";
        public string authorization = "";
        public string bill_to = "";
        public string blind_copy = "";
        public string carbon_copy = "";
        public string checked_by = "";
        public string client = "";
        public string department = "";
        public string descriptive_name = "";
        public string descriptive_type = "";
        public string destination = "";
        public string disposition = "";
        public string division = "";
        public string document_number = "";
        public string editor = "";
        public string forward_to = "";
        public string group = "";
        public string language = "";
        public string mail_stop = "";
        public string matter = "";
        public string office = "";
        public string project = "";
        public string publisher = "";
        public string purpose = "";
        public string received_from = "";
        public string recorded_by = "";
        public string recorded_date = "";
        public string reference = "";
        public string revision_date = "";
        public string revision_notes = "";
        public string section = "";
        public string security = "";
        public string source = "";
        public string status = "";
        public string telephone_number = "";
        public string typist = "";
        public string version_date = "";
        public string version_notes = "";
        /// <summary>
        /// Last field assigned by CopyFromNative. The fields are public and writable, so callers
        /// may change them, and the next CopyFromNative call overwrites such changes.
        /// </summary>
        public string version_number = "";
        //---------------------------------------------------------------
    }
    //---------------------------------------------------------------
}
