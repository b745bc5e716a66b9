-- MelroBexV2.dll, the main database (SqliteDContextService). Build it on a new file:
--   sqlite3 MelroBexV2.dll < MelroBexV2.sql
-- Schema: Database.GenerateCreateScript() of SqliteDContextService. Seed: what the app reads.

BEGIN;

CREATE TABLE "audio_reciters" (
    "audio_reciters_id" INTEGER NOT NULL CONSTRAINT "PK_audio_reciters" PRIMARY KEY,
    "ID" INTEGER NOT NULL,
    "name" varchar (256) NULL,
    "language_id" INTEGER NOT NULL,
    "rewaya_id" varchar (256) NOT NULL,
    "rewaya_short_name" TEXT NULL,
    "short_name" varchar (256) NULL,
    "tracks_base_url" varchar (255) NULL,
    "image_url" varchar (300) NULL,
    "order_number" int (11) NULL,
    "is_active" INTEGER NULL,
    "creation_date" varchar NOT NULL DEFAULT ('CURRENT_TIMESTAMP'),
    "updated_date" varchar NULL DEFAULT ('CURRENT_TIMESTAMP'),
    "is_deleted" INTEGER NULL,
    "deleted_date" varchar NULL
);


CREATE TABLE "audio_reciters_trans_name" (
    "audio_reciters_trans_name_id" INTEGER NOT NULL CONSTRAINT "PK_audio_reciters_trans_name" PRIMARY KEY,
    "languages_id" INTEGER NOT NULL,
    "reciter_id" INTEGER NOT NULL,
    "reciter_translated_name" varchar (300) NULL,
    "description" TEXT NULL,
    "creation_date" varchar NOT NULL DEFAULT ('CURRENT_TIMESTAMP'),
    "updated_date" varchar NULL DEFAULT ('CURRENT_TIMESTAMP')
);


CREATE TABLE "audio_timing" (
    "audio_timing_id" INTEGER NOT NULL CONSTRAINT "PK_audio_timing" PRIMARY KEY,
    "surah_id" INTEGER NOT NULL,
    "time_of_end" INTEGER NOT NULL,
    "ayah_id" INTEGER NOT NULL,
    "audio_tracks_id" INTEGER NOT NULL
);


CREATE TABLE "audio_tracks" (
    "audio_tracks_id" INTEGER NOT NULL CONSTRAINT "PK_audio_tracks" PRIMARY KEY,
    "surah_id" INTEGER NOT NULL,
    "audio_reciters_id" INTEGER NOT NULL,
    "url" varchar (300) NULL,
    "updated_date" varchar NULL DEFAULT ('CURRENT_TIMESTAMP'),
    "creation_date" varchar NOT NULL DEFAULT ('CURRENT_TIMESTAMP')
);


CREATE TABLE "aya" (
    "id" INTEGER NOT NULL CONSTRAINT "PK_aya" PRIMARY KEY,
    "number" INTEGER NOT NULL,
    "text" varchar (5000) NULL,
    "search_text" varchar (5000) NULL,
    "sura_id" INTEGER NOT NULL,
    "quarter_id" INTEGER NOT NULL,
    "page_id" varchar (11) NOT NULL,
    "rewaya_id" INTEGER NOT NULL,
    "moshaf_id" INTEGER NULL
);


CREATE TABLE "aya_to_aya_hafs" (
    "suraId" INTEGER NOT NULL,
    "ayaId" INTEGER NOT NULL,
    "rewaya_id" INTEGER NOT NULL,
    "ayaIdHAFS" TEXT NULL,
    CONSTRAINT "PK_aya_to_aya_hafs" PRIMARY KEY ("ayaId", "suraId", "rewaya_id")
);


CREATE TABLE "ayah" (
    "ayah_id" INTEGER NOT NULL CONSTRAINT "PK_ayah" PRIMARY KEY,
    "ayah_number_cont" INTEGER NOT NULL,
    "surah_id" INTEGER NOT NULL,
    "quarter_id" INTEGER NOT NULL,
    "masahef_id" INTEGER NOT NULL,
    "rewaya_id" INTEGER NOT NULL,
    "ayah_number" INTEGER NOT NULL,
    "ayah_number_hafs" varchar (11) NOT NULL,
    "page_id" varchar (11) NOT NULL,
    "uthmani_text" varchar (5000) NULL,
    "creation_date" varchar NOT NULL DEFAULT ('CURRENT_TIMESTAMP'),
    "updated_date" varchar NULL DEFAULT ('CURRENT_TIMESTAMP'),
    "ayah_dictation" TEXT NULL
);


CREATE TABLE "ayah_lines_rectangle" (
    "ayah_lines_rectangle_id" INTEGER NOT NULL CONSTRAINT "PK_ayah_lines_rectangle" PRIMARY KEY,
    "ayah_id" INTEGER NOT NULL,
    "masahef_id" INTEGER NOT NULL,
    "page_id" INTEGER NOT NULL,
    "y1" varchar NOT NULL,
    "x1" varchar NOT NULL,
    "x2" varchar NOT NULL,
    "y2" varchar NOT NULL,
    "creation_date" varchar NOT NULL DEFAULT ('CURRENT_TIMESTAMP'),
    "updated_date" varchar NULL DEFAULT ('CURRENT_TIMESTAMP')
);


CREATE TABLE "ayah_madina" (
    "ID" INTEGER NOT NULL CONSTRAINT "PK_ayah_madina" PRIMARY KEY AUTOINCREMENT,
    "line_number" INTEGER NOT NULL,
    "page_id" INTEGER NOT NULL,
    "surah_id" INTEGER NOT NULL,
    "Type" INTEGER NOT NULL,
    "ayah_number" INTEGER NOT NULL,
    "ayaNumberInHafs" TEXT NULL,
    "Text" TEXT NULL,
    "Masahef_id" INTEGER NOT NULL,
    "fontName" TEXT NULL
);


CREATE TABLE "ayah_marker_rectangle" (
    "ayah_marker_rectangle_id" INTEGER NOT NULL CONSTRAINT "PK_ayah_marker_rectangle" PRIMARY KEY,
    "ayah_id" INTEGER NOT NULL,
    "masahef_id" INTEGER NOT NULL,
    "page_id" INTEGER NOT NULL,
    "y1" varchar NOT NULL,
    "x1" varchar NOT NULL,
    "x2" varchar NOT NULL,
    "y2" varchar NOT NULL,
    "creation_date" varchar NOT NULL DEFAULT ('CURRENT_TIMESTAMP'),
    "updated_date" varchar NULL DEFAULT ('CURRENT_TIMESTAMP')
);


CREATE TABLE "ayah_topic" (
    "ayah_topic_id" INTEGER NOT NULL CONSTRAINT "PK_ayah_topic" PRIMARY KEY,
    "books_id" INTEGER NULL,
    "ayah_number_hafs" INTEGER NULL,
    "ayah_topic" varchar (5000) NULL,
    "creation_date" varchar NOT NULL DEFAULT ('CURRENT_TIMESTAMP'),
    "updated_date" varchar NULL DEFAULT ('CURRENT_TIMESTAMP')
);


CREATE TABLE "book_author" (
    "book_author_id" INTEGER NOT NULL CONSTRAINT "PK_book_author" PRIMARY KEY,
    "books_id" INTEGER NOT NULL,
    "person_id" INTEGER NOT NULL
);


CREATE TABLE "book_translator" (
    "book_translator_id" INTEGER NOT NULL CONSTRAINT "PK_book_translator" PRIMARY KEY,
    "books_id" INTEGER NOT NULL,
    "person_id" INTEGER NOT NULL
);


CREATE TABLE "Books" (
    "books_id" int(11) NOT NULL CONSTRAINT "PK_Books" PRIMARY KEY,
    "Type" INTEGER NOT NULL,
    "Lang" TEXT NULL,
    "Pages_Count" INTEGER NULL,
    "Title" TEXT NULL,
    "Version" INTEGER NULL,
    "Description" TEXT NULL,
    "Info" TEXT NULL,
    "CaverColor1" TEXT NULL,
    "CaverColor2" TEXT NULL,
    "Reads" INTEGER NULL,
    "Readers_Choice" INTEGER NULL,
    "Featured" INTEGER NULL,
    "Print_Status" INTEGER NULL,
    "Views" INTEGER NULL,
    "Is_Favorited" TEXT NULL,
    "Downloads" INTEGER NULL,
    "Image_Url" TEXT NULL,
    "Author_Id" INTEGER NULL,
    "is_free" INTEGER NOT NULL,
    "Author_Name" TEXT NULL,
    "Category_Id" INTEGER NULL,
    "Category_Name" TEXT NULL,
    "Text_Url" TEXT NULL,
    "Text_Size" TEXT NULL,
    "PDF_Url" TEXT NULL,
    "PDF_Size" TEXT NULL,
    "Source" TEXT NULL,
    "Download_Status" INTEGER NULL,
    "Created_At" TEXT NULL,
    "Updated_At" TEXT NULL,
    "Published_At" TEXT NULL,
    "Open_At" INTEGER NULL,
    "Bookmark_Page_Id" INTEGER NULL,
    "Parts_Count" INTEGER NOT NULL,
    "IsLink_Moshaf" INTEGER NOT NULL
);


CREATE TABLE "books_category" (
    "books_category_id" INTEGER NOT NULL,
    "books_id" INTEGER NOT NULL,
    "category_id" INTEGER NOT NULL,
    CONSTRAINT "PK_books_category" PRIMARY KEY ("books_category_id", "category_id", "books_id")
);


CREATE TABLE "books_trans_type" (
    "books_trans_type_id" INTEGER NOT NULL CONSTRAINT "PK_books_trans_type" PRIMARY KEY,
    "books_type_id" INTEGER NULL,
    "languages_id" INTEGER NOT NULL,
    "book_type" varchar (300) NULL,
    "creation_date" varchar NOT NULL DEFAULT ('CURRENT_TIMESTAMP'),
    "updated_date" varchar NULL DEFAULT ('CURRENT_TIMESTAMP')
);


CREATE TABLE "books_type" (
    "books_type_id" INTEGER NOT NULL CONSTRAINT "PK_books_type" PRIMARY KEY,
    "book_type" varchar (300) NULL,
    "creation_date" varchar NOT NULL DEFAULT ('CURRENT_TIMESTAMP'),
    "updated_date" varchar NULL DEFAULT ('CURRENT_TIMESTAMP'),
    "is_deleted" INTEGER NULL,
    "deleted_date" varchar NULL
);


-- The sciences list reads each book link that the catalogue sync writes into books_category.
CREATE VIEW "catagory_AlomQuran" AS SELECT "books_id" AS "book_Id", "category_id" FROM "books_category";


CREATE TABLE "category" (
    "category_id" INTEGER NOT NULL CONSTRAINT "PK_category" PRIMARY KEY,
    "parent_id" INTEGER NULL,
    "sort_order" INTEGER NOT NULL,
    "num_direct_children" INTEGER NOT NULL,
    "num_all_children" INTEGER NOT NULL,
    "num_direct_books" INTEGER NOT NULL,
    "num_direct_active_books" INTEGER NOT NULL,
    "num_all_books" INTEGER NOT NULL,
    "num_all_active_books" INTEGER NOT NULL,
    "level" INTEGER NOT NULL,
    "photo" varchar (200) NULL,
    "active" INTEGER NOT NULL,
    "creation_date" varchar NOT NULL DEFAULT ('CURRENT_TIMESTAMP'),
    "updated_date" varchar NULL DEFAULT ('CURRENT_TIMESTAMP'),
    "is_deleted" INTEGER NULL,
    "deleted_date" varchar NULL
);


CREATE TABLE "category_translation" (
    "category_translation_id" INTEGER NOT NULL CONSTRAINT "PK_category_translation" PRIMARY KEY,
    "category_id" INTEGER NULL,
    "languages_id" INTEGER NOT NULL,
    "category" varchar (255) NOT NULL,
    "parent_id" INTEGER NULL,
    "creation_date" varchar NOT NULL DEFAULT ('CURRENT_TIMESTAMP'),
    "updated_date" varchar NULL DEFAULT ('CURRENT_TIMESTAMP')
);


CREATE TABLE "fixed_pages" (
    "fixed_pages_id" INTEGER NOT NULL CONSTRAINT "PK_fixed_pages" PRIMARY KEY,
    "parent_id" INTEGER NULL,
    "level" INTEGER NOT NULL,
    "system" INTEGER NOT NULL,
    "is_active" INTEGER NOT NULL,
    "slug" varchar (255) NULL,
    "creation_date" varchar NOT NULL DEFAULT ('CURRENT_TIMESTAMP'),
    "updated_date" varchar NULL DEFAULT ('CURRENT_TIMESTAMP'),
    "deleted_date" varchar NULL,
    "is_deleted" INTEGER NULL
);


CREATE TABLE "fixed_pages_translation" (
    "fixed_pages_translation_id" INTEGER NOT NULL CONSTRAINT "PK_fixed_pages_translation" PRIMARY KEY,
    "fixed_pages_id" INTEGER NULL,
    "title" varchar (255) NOT NULL,
    "content" TEXT NULL,
    "languages_id" INTEGER NOT NULL,
    "creation_date" varchar NOT NULL DEFAULT ('CURRENT_TIMESTAMP'),
    "updated_date" varchar NULL DEFAULT ('CURRENT_TIMESTAMP'),
    "is_deleted" INTEGER NULL,
    "deleted_date" varchar NULL,
    "locale" varchar (255) NOT NULL
);


CREATE TABLE "hizb" (
    "hizb_id" INTEGER NOT NULL CONSTRAINT "PK_hizb" PRIMARY KEY,
    "part_id" INTEGER NOT NULL
);


CREATE TABLE "hizb_trans_name" (
    "hizb_trans_name_id" INTEGER NOT NULL CONSTRAINT "PK_hizb_trans_name" PRIMARY KEY,
    "languages_id" INTEGER NULL,
    "hizb_id" INTEGER NOT NULL,
    "translation" varchar (45) NULL,
    "creation_date" varchar NOT NULL DEFAULT ('CURRENT_TIMESTAMP'),
    "updated_date" varchar NULL DEFAULT ('CURRENT_TIMESTAMP')
);


CREATE TABLE "languages" (
    "languages_id" INTEGER NOT NULL CONSTRAINT "PK_languages" PRIMARY KEY,
    "short_name" varchar (45) NULL,
    "local_name" varchar (300) NULL,
    "latin_name" varchar (300) NULL,
    "isActive" INTEGER NOT NULL,
    "direction" INTEGER NULL,
    "creation_date" varchar NOT NULL DEFAULT ('CURRENT_TIMESTAMP'),
    "updated_date" varchar NULL DEFAULT ('CURRENT_TIMESTAMP'),
    "sort" INTEGER NOT NULL
);


CREATE TABLE "masahef" (
    "masahef_id" INTEGER NOT NULL CONSTRAINT "PK_masahef" PRIMARY KEY,
    "short_name" varchar (45) NULL,
    "downloading_url" varchar (300) NULL,
    "image_url" varchar (300) NULL,
    "size" INTEGER NOT NULL,
    "rewaya_id" INTEGER NULL,
    "is_active" INTEGER NOT NULL,
    "creation_date" varchar NOT NULL DEFAULT ('CURRENT_TIMESTAMP'),
    "updated_date" varchar NULL DEFAULT ('CURRENT_TIMESTAMP')
);


CREATE TABLE "masahef_trans_name" (
    "masahef_trans_name_id" INTEGER NOT NULL CONSTRAINT "PK_masahef_trans_name" PRIMARY KEY,
    "masahef_id" INTEGER NOT NULL,
    "languages_id" INTEGER NULL,
    "translation" varchar (300) NULL
);


CREATE TABLE "page" (
    "page_id" INTEGER NOT NULL CONSTRAINT "PK_page" PRIMARY KEY,
    "creation_date" varchar NOT NULL DEFAULT ('CURRENT_TIMESTAMP'),
    "updated_date" varchar NULL DEFAULT ('CURRENT_TIMESTAMP')
);


CREATE TABLE "page_lessons" (
    "page_lessons_id" INTEGER NOT NULL CONSTRAINT "PK_page_lessons" PRIMARY KEY,
    "page_lessons" varchar (5000) NULL,
    "page_id" INTEGER NOT NULL,
    "creation_date" varchar NOT NULL DEFAULT ('CURRENT_TIMESTAMP'),
    "updated_date" varchar NULL DEFAULT ('CURRENT_TIMESTAMP')
);


CREATE TABLE "part" (
    "part_id" INTEGER NOT NULL CONSTRAINT "PK_part" PRIMARY KEY
);


CREATE TABLE "part_surahs" (
    "part_surahs_id" INTEGER NOT NULL CONSTRAINT "PK_part_surahs" PRIMARY KEY,
    "part_id" INTEGER NOT NULL,
    "surah_id" INTEGER NOT NULL,
    "creation_date" varchar NOT NULL DEFAULT ('CURRENT_TIMESTAMP'),
    "updated_date" varchar NULL DEFAULT ('CURRENT_TIMESTAMP')
);


CREATE TABLE "part_trans_name" (
    "part_name_id" INTEGER NOT NULL CONSTRAINT "PK_part_trans_name" PRIMARY KEY,
    "part_id" INTEGER NOT NULL,
    "languages_id" INTEGER NULL,
    "translation" varchar (300) NULL,
    "creation_date" varchar NOT NULL DEFAULT ('CURRENT_TIMESTAMP'),
    "updated_date" varchar NULL DEFAULT ('CURRENT_TIMESTAMP')
);


CREATE TABLE "person" (
    "person_id" INTEGER NOT NULL CONSTRAINT "PK_person" PRIMARY KEY,
    "slug" varchar (255) NULL,
    "date_of_dead" varchar NULL,
    "deleted_date" varchar NULL,
    "creation_date" varchar NOT NULL DEFAULT ('CURRENT_TIMESTAMP'),
    "updated_date" varchar NULL DEFAULT ('CURRENT_TIMESTAMP')
);


CREATE TABLE "quarter" (
    "quarter_id" INTEGER NOT NULL CONSTRAINT "PK_quarter" PRIMARY KEY,
    "hizb_id" INTEGER NOT NULL
);


CREATE TABLE "quarter_first_ayah" (
    "quarter_first_ayah_id" INTEGER NOT NULL CONSTRAINT "PK_quarter_first_ayah" PRIMARY KEY,
    "quarter_id" INTEGER NOT NULL,
    "ayah_id" INTEGER NOT NULL,
    "creation_date" varchar NOT NULL DEFAULT ('CURRENT_TIMESTAMP'),
    "updated_date" varchar NULL DEFAULT ('CURRENT_TIMESTAMP')
);


CREATE TABLE "quarter_trans_name" (
    "quarter_trans_name_id" INTEGER NOT NULL CONSTRAINT "PK_quarter_trans_name" PRIMARY KEY,
    "quarter_id" INTEGER NOT NULL,
    "languages_id" INTEGER NULL,
    "translation" varchar (300) NULL,
    "creation_date" varchar NOT NULL DEFAULT ('CURRENT_TIMESTAMP'),
    "updated_date" varchar NULL DEFAULT ('CURRENT_TIMESTAMP')
);


CREATE TABLE "reciters_without_timings" (
    "reciters_without_timings_id" INTEGER NOT NULL CONSTRAINT "PK_reciters_without_timings" PRIMARY KEY AUTOINCREMENT,
    "ID" INTEGER NOT NULL,
    "langauge_id" INTEGER NOT NULL,
    "rewaya_id" INTEGER NOT NULL,
    "reciter_name" TEXT NULL,
    "rewaya_short_name" TEXT NULL,
    "mushaf_base_url" TEXT NULL
);


CREATE TABLE "rewaya" (
    "rewaya_id" INTEGER NOT NULL CONSTRAINT "PK_rewaya" PRIMARY KEY,
    "short_name" varchar (45) NULL,
    "creation_date" varchar NOT NULL DEFAULT ('CURRENT_TIMESTAMP'),
    "updated_date" varchar NULL DEFAULT ('CURRENT_TIMESTAMP')
);


CREATE TABLE "rewaya_trans_name" (
    "rewaya_trans_name_id" INTEGER NOT NULL CONSTRAINT "PK_rewaya_trans_name" PRIMARY KEY,
    "rewaya_id" INTEGER NOT NULL,
    "languages_id" INTEGER NOT NULL,
    "translation" varchar (300) NOT NULL,
    "creation_date" varchar NOT NULL DEFAULT ('CURRENT_TIMESTAMP'),
    "updated_date" varchar NULL DEFAULT ('CURRENT_TIMESTAMP')
);


CREATE TABLE "sura_translations" (
    "id" INTEGER NOT NULL CONSTRAINT "PK_sura_translations" PRIMARY KEY AUTOINCREMENT,
    "sura_id" INTEGER NOT NULL,
    "language_id" INTEGER NOT NULL,
    "locale" TEXT NULL,
    "name" TEXT NULL
);


CREATE TABLE "surah" (
    "surah_id" INTEGER NOT NULL CONSTRAINT "PK_surah" PRIMARY KEY,
    "moshaf_id" INTEGER NOT NULL,
    "title" TEXT NULL,
    "title_uthmani" varchar (45) NULL,
    "search_text" varchar (300) NULL,
    "creation_date" varchar NOT NULL DEFAULT ('CURRENT_TIMESTAMP'),
    "updated_date" varchar NULL DEFAULT ('CURRENT_TIMESTAMP')
);


CREATE TABLE "surah_aliases" (
    "surah_aliases_id" INTEGER NOT NULL CONSTRAINT "PK_surah_aliases" PRIMARY KEY,
    "alias_name" varchar (100) NULL,
    "transliteration_name" varchar (100) NULL,
    "footnote" varchar (5000) NULL,
    "creation_date" varchar NOT NULL DEFAULT ('CURRENT_TIMESTAMP'),
    "updated_date" varchar NULL DEFAULT ('CURRENT_TIMESTAMP')
);


CREATE TABLE "surah_header_rectangle" (
    "surah_header_rectangle_id" INTEGER NOT NULL CONSTRAINT "PK_surah_header_rectangle" PRIMARY KEY,
    "x1" varchar NULL,
    "x2" varchar NULL,
    "y1" varchar NULL,
    "y2" varchar NULL,
    "creation_date" varchar NOT NULL DEFAULT ('CURRENT_TIMESTAMP'),
    "updated_date" varchar NULL DEFAULT ('CURRENT_TIMESTAMP')
);


CREATE TABLE "surah_intro" (
    "surah_intro_id" INTEGER NOT NULL CONSTRAINT "PK_surah_intro" PRIMARY KEY,
    "intro_text" varchar (5000) NULL,
    "creation_date" varchar NOT NULL DEFAULT ('CURRENT_TIMESTAMP'),
    "updated_date" varchar NULL DEFAULT ('CURRENT_TIMESTAMP')
);


CREATE TABLE "tafseer_maudoi" (
    "tafseer_maudoi_Id" INTEGER NOT NULL CONSTRAINT "PK_tafseer_maudoi" PRIMARY KEY AUTOINCREMENT,
    "Is_arabic_jazaeriExplanation" INTEGER NOT NULL,
    "surah_id" INTEGER NOT NULL,
    "verse_range" TEXT NULL,
    "color_id" INTEGER NOT NULL,
    "text" TEXT NULL
);


CREATE TABLE "person_translation" (
    "person_translation_id" INTEGER NOT NULL CONSTRAINT "PK_person_translation" PRIMARY KEY,
    "person_id" INTEGER NOT NULL,
    "name" varchar (255) NOT NULL,
    "deleted_date" varchar NULL,
    "creation_date" varchar NOT NULL DEFAULT ('CURRENT_TIMESTAMP'),
    "updated_date" varchar NULL DEFAULT ('CURRENT_TIMESTAMP'),
    CONSTRAINT "FK_person_translation_person_person_id" FOREIGN KEY ("person_id") REFERENCES "person" ("person_id") ON DELETE CASCADE
);


CREATE INDEX "IX_person_translation_person_id" ON "person_translation" ("person_id");

INSERT INTO "languages" ("languages_id", "short_name", "local_name", "latin_name", "isActive", "direction", "sort") VALUES
(1, 'ar', 'العربية', 'Arabic', 1, 1, 1),
(4, 'en', 'English', 'English', 1, 0, 2);

INSERT INTO "rewaya" ("rewaya_id", "short_name") VALUES
(10, 'hafs'),
(2, 'warsh');

INSERT INTO "rewaya_trans_name" ("rewaya_trans_name_id", "rewaya_id", "languages_id", "translation") VALUES
(1, 10, 1, 'حفص عن عاصم'),
(2, 10, 4, 'Hafs an Asim'),
(3, 2, 1, 'ورش عن نافع'),
(4, 2, 4, 'Warsh an Nafi');

INSERT INTO "masahef" ("masahef_id", "short_name", "downloading_url", "image_url", "size", "rewaya_id", "is_active") VALUES
(1, 'oldMadinaV1Text', NULL, NULL, 0, 10, 1),
(2, 'newMadinaV2Text', NULL, NULL, 0, 10, 1),
(3, 'newMadinaV3Text', NULL, NULL, 0, 10, 1),
(4, 'warshMadinaText', NULL, NULL, 0, 2, 1),
(11, 'newMadinaV2Imag', 'EAAAANN437Gxikzx0YXqpvNPgrAmxGjvgqbtJD8e+3oWgxGxxZcdilNYyyLjaTvGuBevJ/NfSJ5MUyRbLlksc1jAGgF/p3I0Q8SAqQhxK7MQ9Lr+', NULL, 0, 10, 1);

INSERT INTO "surah" ("surah_id", "moshaf_id", "title", "title_uthmani", "search_text") VALUES
(1, 1, 'الفاتحة', 'الفاتحة', 'الفاتحة'),
(2, 1, 'البقرة', 'البقرة', 'البقرة'),
(3, 1, 'آل عمران', 'آل عمران', 'آل عمران'),
(4, 1, 'النساء', 'النساء', 'النساء'),
(5, 1, 'المائدة', 'المائدة', 'المائدة'),
(6, 1, 'الأنعام', 'الأنعام', 'الأنعام'),
(7, 1, 'الأعراف', 'الأعراف', 'الأعراف'),
(8, 1, 'الأنفال', 'الأنفال', 'الأنفال'),
(9, 1, 'التوبة', 'التوبة', 'التوبة'),
(10, 1, 'يونس', 'يونس', 'يونس'),
(11, 1, 'هود', 'هود', 'هود'),
(12, 1, 'يوسف', 'يوسف', 'يوسف'),
(13, 1, 'الرعد', 'الرعد', 'الرعد'),
(14, 1, 'إبراهيم', 'إبراهيم', 'إبراهيم'),
(15, 1, 'الحجر', 'الحجر', 'الحجر'),
(16, 1, 'النحل', 'النحل', 'النحل'),
(17, 1, 'الإسراء', 'الإسراء', 'الإسراء'),
(18, 1, 'الكهف', 'الكهف', 'الكهف'),
(19, 1, 'مريم', 'مريم', 'مريم'),
(20, 1, 'طه', 'طه', 'طه'),
(21, 1, 'الأنبياء', 'الأنبياء', 'الأنبياء'),
(22, 1, 'الحج', 'الحج', 'الحج'),
(23, 1, 'المؤمنون', 'المؤمنون', 'المؤمنون'),
(24, 1, 'النور', 'النور', 'النور'),
(25, 1, 'الفرقان', 'الفرقان', 'الفرقان'),
(26, 1, 'الشعراء', 'الشعراء', 'الشعراء'),
(27, 1, 'النمل', 'النمل', 'النمل'),
(28, 1, 'القصص', 'القصص', 'القصص'),
(29, 1, 'العنكبوت', 'العنكبوت', 'العنكبوت'),
(30, 1, 'الروم', 'الروم', 'الروم'),
(31, 1, 'لقمان', 'لقمان', 'لقمان'),
(32, 1, 'السجدة', 'السجدة', 'السجدة'),
(33, 1, 'الأحزاب', 'الأحزاب', 'الأحزاب'),
(34, 1, 'سبأ', 'سبأ', 'سبأ'),
(35, 1, 'فاطر', 'فاطر', 'فاطر'),
(36, 1, 'يس', 'يس', 'يس'),
(37, 1, 'الصافات', 'الصافات', 'الصافات'),
(38, 1, 'ص', 'ص', 'ص'),
(39, 1, 'الزمر', 'الزمر', 'الزمر'),
(40, 1, 'غافر', 'غافر', 'غافر'),
(41, 1, 'فصلت', 'فصلت', 'فصلت'),
(42, 1, 'الشورى', 'الشورى', 'الشورى'),
(43, 1, 'الزخرف', 'الزخرف', 'الزخرف'),
(44, 1, 'الدخان', 'الدخان', 'الدخان'),
(45, 1, 'الجاثية', 'الجاثية', 'الجاثية'),
(46, 1, 'الأحقاف', 'الأحقاف', 'الأحقاف'),
(47, 1, 'محمد', 'محمد', 'محمد'),
(48, 1, 'الفتح', 'الفتح', 'الفتح'),
(49, 1, 'الحجرات', 'الحجرات', 'الحجرات'),
(50, 1, 'ق', 'ق', 'ق'),
(51, 1, 'الذاريات', 'الذاريات', 'الذاريات'),
(52, 1, 'الطور', 'الطور', 'الطور'),
(53, 1, 'النجم', 'النجم', 'النجم'),
(54, 1, 'القمر', 'القمر', 'القمر'),
(55, 1, 'الرحمن', 'الرحمن', 'الرحمن'),
(56, 1, 'الواقعة', 'الواقعة', 'الواقعة'),
(57, 1, 'الحديد', 'الحديد', 'الحديد'),
(58, 1, 'المجادلة', 'المجادلة', 'المجادلة'),
(59, 1, 'الحشر', 'الحشر', 'الحشر'),
(60, 1, 'الممتحنة', 'الممتحنة', 'الممتحنة'),
(61, 1, 'الصف', 'الصف', 'الصف'),
(62, 1, 'الجمعة', 'الجمعة', 'الجمعة'),
(63, 1, 'المنافقون', 'المنافقون', 'المنافقون'),
(64, 1, 'التغابن', 'التغابن', 'التغابن'),
(65, 1, 'الطلاق', 'الطلاق', 'الطلاق'),
(66, 1, 'التحريم', 'التحريم', 'التحريم'),
(67, 1, 'الملك', 'الملك', 'الملك'),
(68, 1, 'القلم', 'القلم', 'القلم'),
(69, 1, 'الحاقة', 'الحاقة', 'الحاقة'),
(70, 1, 'المعارج', 'المعارج', 'المعارج'),
(71, 1, 'نوح', 'نوح', 'نوح'),
(72, 1, 'الجن', 'الجن', 'الجن'),
(73, 1, 'المزمل', 'المزمل', 'المزمل'),
(74, 1, 'المدثر', 'المدثر', 'المدثر'),
(75, 1, 'القيامة', 'القيامة', 'القيامة'),
(76, 1, 'الإنسان', 'الإنسان', 'الإنسان'),
(77, 1, 'المرسلات', 'المرسلات', 'المرسلات'),
(78, 1, 'النبأ', 'النبأ', 'النبأ'),
(79, 1, 'النازعات', 'النازعات', 'النازعات'),
(80, 1, 'عبس', 'عبس', 'عبس'),
(81, 1, 'التكوير', 'التكوير', 'التكوير'),
(82, 1, 'الانفطار', 'الانفطار', 'الانفطار'),
(83, 1, 'المطففين', 'المطففين', 'المطففين'),
(84, 1, 'الانشقاق', 'الانشقاق', 'الانشقاق'),
(85, 1, 'البروج', 'البروج', 'البروج'),
(86, 1, 'الطارق', 'الطارق', 'الطارق'),
(87, 1, 'الأعلى', 'الأعلى', 'الأعلى'),
(88, 1, 'الغاشية', 'الغاشية', 'الغاشية'),
(89, 1, 'الفجر', 'الفجر', 'الفجر'),
(90, 1, 'البلد', 'البلد', 'البلد'),
(91, 1, 'الشمس', 'الشمس', 'الشمس'),
(92, 1, 'الليل', 'الليل', 'الليل'),
(93, 1, 'الضحى', 'الضحى', 'الضحى'),
(94, 1, 'الشرح', 'الشرح', 'الشرح'),
(95, 1, 'التين', 'التين', 'التين'),
(96, 1, 'العلق', 'العلق', 'العلق'),
(97, 1, 'القدر', 'القدر', 'القدر'),
(98, 1, 'البينة', 'البينة', 'البينة'),
(99, 1, 'الزلزلة', 'الزلزلة', 'الزلزلة'),
(100, 1, 'العاديات', 'العاديات', 'العاديات'),
(101, 1, 'القارعة', 'القارعة', 'القارعة'),
(102, 1, 'التكاثر', 'التكاثر', 'التكاثر'),
(103, 1, 'العصر', 'العصر', 'العصر'),
(104, 1, 'الهمزة', 'الهمزة', 'الهمزة'),
(105, 1, 'الفيل', 'الفيل', 'الفيل'),
(106, 1, 'قريش', 'قريش', 'قريش'),
(107, 1, 'الماعون', 'الماعون', 'الماعون'),
(108, 1, 'الكوثر', 'الكوثر', 'الكوثر'),
(109, 1, 'الكافرون', 'الكافرون', 'الكافرون'),
(110, 1, 'النصر', 'النصر', 'النصر'),
(111, 1, 'المسد', 'المسد', 'المسد'),
(112, 1, 'الإخلاص', 'الإخلاص', 'الإخلاص'),
(113, 1, 'الفلق', 'الفلق', 'الفلق'),
(114, 1, 'الناس', 'الناس', 'الناس');

INSERT INTO "sura_translations" ("id", "sura_id", "language_id", "locale", "name") VALUES
(1, 1, 1, 'ar', 'الفاتحة'),
(2, 2, 1, 'ar', 'البقرة'),
(3, 3, 1, 'ar', 'آل عمران'),
(4, 4, 1, 'ar', 'النساء'),
(5, 5, 1, 'ar', 'المائدة'),
(6, 6, 1, 'ar', 'الأنعام'),
(7, 7, 1, 'ar', 'الأعراف'),
(8, 8, 1, 'ar', 'الأنفال'),
(9, 9, 1, 'ar', 'التوبة'),
(10, 10, 1, 'ar', 'يونس'),
(11, 11, 1, 'ar', 'هود'),
(12, 12, 1, 'ar', 'يوسف'),
(13, 13, 1, 'ar', 'الرعد'),
(14, 14, 1, 'ar', 'إبراهيم'),
(15, 15, 1, 'ar', 'الحجر'),
(16, 16, 1, 'ar', 'النحل'),
(17, 17, 1, 'ar', 'الإسراء'),
(18, 18, 1, 'ar', 'الكهف'),
(19, 19, 1, 'ar', 'مريم'),
(20, 20, 1, 'ar', 'طه'),
(21, 21, 1, 'ar', 'الأنبياء'),
(22, 22, 1, 'ar', 'الحج'),
(23, 23, 1, 'ar', 'المؤمنون'),
(24, 24, 1, 'ar', 'النور'),
(25, 25, 1, 'ar', 'الفرقان'),
(26, 26, 1, 'ar', 'الشعراء'),
(27, 27, 1, 'ar', 'النمل'),
(28, 28, 1, 'ar', 'القصص'),
(29, 29, 1, 'ar', 'العنكبوت'),
(30, 30, 1, 'ar', 'الروم'),
(31, 31, 1, 'ar', 'لقمان'),
(32, 32, 1, 'ar', 'السجدة'),
(33, 33, 1, 'ar', 'الأحزاب'),
(34, 34, 1, 'ar', 'سبأ'),
(35, 35, 1, 'ar', 'فاطر'),
(36, 36, 1, 'ar', 'يس'),
(37, 37, 1, 'ar', 'الصافات'),
(38, 38, 1, 'ar', 'ص'),
(39, 39, 1, 'ar', 'الزمر'),
(40, 40, 1, 'ar', 'غافر'),
(41, 41, 1, 'ar', 'فصلت'),
(42, 42, 1, 'ar', 'الشورى'),
(43, 43, 1, 'ar', 'الزخرف'),
(44, 44, 1, 'ar', 'الدخان'),
(45, 45, 1, 'ar', 'الجاثية'),
(46, 46, 1, 'ar', 'الأحقاف'),
(47, 47, 1, 'ar', 'محمد'),
(48, 48, 1, 'ar', 'الفتح'),
(49, 49, 1, 'ar', 'الحجرات'),
(50, 50, 1, 'ar', 'ق'),
(51, 51, 1, 'ar', 'الذاريات'),
(52, 52, 1, 'ar', 'الطور'),
(53, 53, 1, 'ar', 'النجم'),
(54, 54, 1, 'ar', 'القمر'),
(55, 55, 1, 'ar', 'الرحمن'),
(56, 56, 1, 'ar', 'الواقعة'),
(57, 57, 1, 'ar', 'الحديد'),
(58, 58, 1, 'ar', 'المجادلة'),
(59, 59, 1, 'ar', 'الحشر'),
(60, 60, 1, 'ar', 'الممتحنة'),
(61, 61, 1, 'ar', 'الصف'),
(62, 62, 1, 'ar', 'الجمعة'),
(63, 63, 1, 'ar', 'المنافقون'),
(64, 64, 1, 'ar', 'التغابن'),
(65, 65, 1, 'ar', 'الطلاق'),
(66, 66, 1, 'ar', 'التحريم'),
(67, 67, 1, 'ar', 'الملك'),
(68, 68, 1, 'ar', 'القلم'),
(69, 69, 1, 'ar', 'الحاقة'),
(70, 70, 1, 'ar', 'المعارج'),
(71, 71, 1, 'ar', 'نوح'),
(72, 72, 1, 'ar', 'الجن'),
(73, 73, 1, 'ar', 'المزمل'),
(74, 74, 1, 'ar', 'المدثر'),
(75, 75, 1, 'ar', 'القيامة'),
(76, 76, 1, 'ar', 'الإنسان'),
(77, 77, 1, 'ar', 'المرسلات'),
(78, 78, 1, 'ar', 'النبأ'),
(79, 79, 1, 'ar', 'النازعات'),
(80, 80, 1, 'ar', 'عبس'),
(81, 81, 1, 'ar', 'التكوير'),
(82, 82, 1, 'ar', 'الانفطار'),
(83, 83, 1, 'ar', 'المطففين'),
(84, 84, 1, 'ar', 'الانشقاق'),
(85, 85, 1, 'ar', 'البروج'),
(86, 86, 1, 'ar', 'الطارق'),
(87, 87, 1, 'ar', 'الأعلى'),
(88, 88, 1, 'ar', 'الغاشية'),
(89, 89, 1, 'ar', 'الفجر'),
(90, 90, 1, 'ar', 'البلد'),
(91, 91, 1, 'ar', 'الشمس'),
(92, 92, 1, 'ar', 'الليل'),
(93, 93, 1, 'ar', 'الضحى'),
(94, 94, 1, 'ar', 'الشرح'),
(95, 95, 1, 'ar', 'التين'),
(96, 96, 1, 'ar', 'العلق'),
(97, 97, 1, 'ar', 'القدر'),
(98, 98, 1, 'ar', 'البينة'),
(99, 99, 1, 'ar', 'الزلزلة'),
(100, 100, 1, 'ar', 'العاديات'),
(101, 101, 1, 'ar', 'القارعة'),
(102, 102, 1, 'ar', 'التكاثر'),
(103, 103, 1, 'ar', 'العصر'),
(104, 104, 1, 'ar', 'الهمزة'),
(105, 105, 1, 'ar', 'الفيل'),
(106, 106, 1, 'ar', 'قريش'),
(107, 107, 1, 'ar', 'الماعون'),
(108, 108, 1, 'ar', 'الكوثر'),
(109, 109, 1, 'ar', 'الكافرون'),
(110, 110, 1, 'ar', 'النصر'),
(111, 111, 1, 'ar', 'المسد'),
(112, 112, 1, 'ar', 'الإخلاص'),
(113, 113, 1, 'ar', 'الفلق'),
(114, 114, 1, 'ar', 'الناس'),
(115, 1, 4, 'en', 'Al-Fatihah (The Opener)'),
(116, 2, 4, 'en', 'Al-Baqarah (The Cow)'),
(117, 3, 4, 'en', 'Al Imran (Family of Imran)'),
(118, 4, 4, 'en', 'An-Nisa (The Women)'),
(119, 5, 4, 'en', 'Al-Maidah (The Table Spread)'),
(120, 6, 4, 'en', 'Al-Anam (The Cattle)'),
(121, 7, 4, 'en', 'Al-Araf (The Heights)'),
(122, 8, 4, 'en', 'Al-Anfal (The Spoils of War)'),
(123, 9, 4, 'en', 'At-Tawbah (The Repentance)'),
(124, 10, 4, 'en', 'Yunus (Jonah)'),
(125, 11, 4, 'en', 'Hud (Hud)'),
(126, 12, 4, 'en', 'Yusuf (Joseph)'),
(127, 13, 4, 'en', 'Ar-Rad (The Thunder)'),
(128, 14, 4, 'en', 'Ibrahim (Abraham)'),
(129, 15, 4, 'en', 'Al-Hijr (The Rocky Tract)'),
(130, 16, 4, 'en', 'An-Nahl (The Bee)'),
(131, 17, 4, 'en', 'Al-Isra (The Night Journey)'),
(132, 18, 4, 'en', 'Al-Kahf (The Cave)'),
(133, 19, 4, 'en', 'Maryam (Mary)'),
(134, 20, 4, 'en', 'Taha (Ta-Ha)'),
(135, 21, 4, 'en', 'Al-Anbya (The Prophets)'),
(136, 22, 4, 'en', 'Al-Hajj (The Pilgrimage)'),
(137, 23, 4, 'en', 'Al-Muminun (The Believers)'),
(138, 24, 4, 'en', 'An-Nur (The Light)'),
(139, 25, 4, 'en', 'Al-Furqan (The Criterion)'),
(140, 26, 4, 'en', 'Ash-Shuara (The Poets)'),
(141, 27, 4, 'en', 'An-Naml (The Ant)'),
(142, 28, 4, 'en', 'Al-Qasas (The Stories)'),
(143, 29, 4, 'en', 'Al-Ankabut (The Spider)'),
(144, 30, 4, 'en', 'Ar-Rum (The Romans)'),
(145, 31, 4, 'en', 'Luqman (Luqman)'),
(146, 32, 4, 'en', 'As-Sajdah (The Prostration)'),
(147, 33, 4, 'en', 'Al-Ahzab (The Combined Forces)'),
(148, 34, 4, 'en', 'Saba (Sheba)'),
(149, 35, 4, 'en', 'Fatir (Originator)'),
(150, 36, 4, 'en', 'Ya-Sin (Ya Sin)'),
(151, 37, 4, 'en', 'As-Saffat (Those who set the Ranks)'),
(152, 38, 4, 'en', 'Sad (The Letter Sad)'),
(153, 39, 4, 'en', 'Az-Zumar (The Troops)'),
(154, 40, 4, 'en', 'Ghafir (The Forgiver)'),
(155, 41, 4, 'en', 'Fussilat (Explained in Detail)'),
(156, 42, 4, 'en', 'Ash-Shuraa (The Consultation)'),
(157, 43, 4, 'en', 'Az-Zukhruf (The Ornaments of Gold)'),
(158, 44, 4, 'en', 'Ad-Dukhan (The Smoke)'),
(159, 45, 4, 'en', 'Al-Jathiyah (The Crouching)'),
(160, 46, 4, 'en', 'Al-Ahqaf (The Wind-Curved Sandhills)'),
(161, 47, 4, 'en', 'Muhammad (Muhammad)'),
(162, 48, 4, 'en', 'Al-Fath (The Victory)'),
(163, 49, 4, 'en', 'Al-Hujurat (The Rooms)'),
(164, 50, 4, 'en', 'Qaf (The Letter Qaf)'),
(165, 51, 4, 'en', 'Adh-Dhariyat (The Winnowing Winds)'),
(166, 52, 4, 'en', 'At-Tur (The Mount)'),
(167, 53, 4, 'en', 'An-Najm (The Star)'),
(168, 54, 4, 'en', 'Al-Qamar (The Moon)'),
(169, 55, 4, 'en', 'Ar-Rahman (The Beneficent)'),
(170, 56, 4, 'en', 'Al-Waqiah (The Inevitable)'),
(171, 57, 4, 'en', 'Al-Hadid (The Iron)'),
(172, 58, 4, 'en', 'Al-Mujadila (The Pleading Woman)'),
(173, 59, 4, 'en', 'Al-Hashr (The Exile)'),
(174, 60, 4, 'en', 'Al-Mumtahanah (She that is to be examined)'),
(175, 61, 4, 'en', 'As-Saf (The Ranks)'),
(176, 62, 4, 'en', 'Al-Jumuah (The Congregation, Friday)'),
(177, 63, 4, 'en', 'Al-Munafiqun (The Hypocrites)'),
(178, 64, 4, 'en', 'At-Taghabun (The Mutual Disillusion)'),
(179, 65, 4, 'en', 'At-Talaq (The Divorce)'),
(180, 66, 4, 'en', 'At-Tahrim (The Prohibition)'),
(181, 67, 4, 'en', 'Al-Mulk (The Sovereignty)'),
(182, 68, 4, 'en', 'Al-Qalam (The Pen)'),
(183, 69, 4, 'en', 'Al-Haqqah (The Reality)'),
(184, 70, 4, 'en', 'Al-Maarij (The Ascending Stairways)'),
(185, 71, 4, 'en', 'Nuh (Noah)'),
(186, 72, 4, 'en', 'Al-Jinn (The Jinn)'),
(187, 73, 4, 'en', 'Al-Muzzammil (The Enshrouded One)'),
(188, 74, 4, 'en', 'Al-Muddaththir (The Cloaked One)'),
(189, 75, 4, 'en', 'Al-Qiyamah (The Resurrection)'),
(190, 76, 4, 'en', 'Al-Insan (The Man)'),
(191, 77, 4, 'en', 'Al-Mursalat (The Emissaries)'),
(192, 78, 4, 'en', 'An-Naba (The Tidings)'),
(193, 79, 4, 'en', 'An-Naziat (Those who drag forth)'),
(194, 80, 4, 'en', 'Abasa (He Frowned)'),
(195, 81, 4, 'en', 'At-Takwir (The Overthrowing)'),
(196, 82, 4, 'en', 'Al-Infitar (The Cleaving)'),
(197, 83, 4, 'en', 'Al-Mutaffifin (The Defrauding)'),
(198, 84, 4, 'en', 'Al-Inshiqaq (The Sundering)'),
(199, 85, 4, 'en', 'Al-Buruj (The Mansions of the Stars)'),
(200, 86, 4, 'en', 'At-Tariq (The Night-Comer)'),
(201, 87, 4, 'en', 'Al-Ala (The Most High)'),
(202, 88, 4, 'en', 'Al-Ghashiyah (The Overwhelming)'),
(203, 89, 4, 'en', 'Al-Fajr (The Dawn)'),
(204, 90, 4, 'en', 'Al-Balad (The City)'),
(205, 91, 4, 'en', 'Ash-Shams (The Sun)'),
(206, 92, 4, 'en', 'Al-Layl (The Night)'),
(207, 93, 4, 'en', 'Ad-Duhaa (The Morning Hours)'),
(208, 94, 4, 'en', 'Ash-Sharh (The Relief)'),
(209, 95, 4, 'en', 'At-Tin (The Fig)'),
(210, 96, 4, 'en', 'Al-Alaq (The Clot)'),
(211, 97, 4, 'en', 'Al-Qadr (The Power)'),
(212, 98, 4, 'en', 'Al-Bayyinah (The Clear Proof)'),
(213, 99, 4, 'en', 'Az-Zalzalah (The Earthquake)'),
(214, 100, 4, 'en', 'Al-Adiyat (The Courser)'),
(215, 101, 4, 'en', 'Al-Qariah (The Calamity)'),
(216, 102, 4, 'en', 'At-Takathur (The Rivalry in World Increase)'),
(217, 103, 4, 'en', 'Al-Asr (The Declining Day)'),
(218, 104, 4, 'en', 'Al-Humazah (The Traducer)'),
(219, 105, 4, 'en', 'Al-Fil (The Elephant)'),
(220, 106, 4, 'en', 'Quraysh (Quraysh)'),
(221, 107, 4, 'en', 'Al-Maun (The Small Kindnesses)'),
(222, 108, 4, 'en', 'Al-Kawthar (The Abundance)'),
(223, 109, 4, 'en', 'Al-Kafirun (The Disbelievers)'),
(224, 110, 4, 'en', 'An-Nasr (The Divine Support)'),
(225, 111, 4, 'en', 'Al-Masad (The Palm Fiber)'),
(226, 112, 4, 'en', 'Al-Ikhlas (The Sincerity)'),
(227, 113, 4, 'en', 'Al-Falaq (The Daybreak)'),
(228, 114, 4, 'en', 'An-Nas (Mankind)');

INSERT INTO "part" ("part_id") VALUES
(1);

INSERT INTO "part_trans_name" ("part_name_id", "part_id", "languages_id", "translation") VALUES
(1, 1, 1, 'الجزء الأول'),
(2, 1, 4, 'Juz 1');

INSERT INTO "part_surahs" ("part_surahs_id", "part_id", "surah_id") VALUES
(1, 1, 1),
(2, 1, 2);

INSERT INTO "hizb" ("hizb_id", "part_id") VALUES
(1, 1);

INSERT INTO "hizb_trans_name" ("hizb_trans_name_id", "languages_id", "hizb_id", "translation") VALUES
(1, 1, 1, 'الحزب الأول'),
(2, 4, 1, 'Hizb 1');

INSERT INTO "quarter" ("quarter_id", "hizb_id") VALUES
(1, 1);

INSERT INTO "quarter_trans_name" ("quarter_trans_name_id", "quarter_id", "languages_id", "translation") VALUES
(1, 1, 1, 'الربع الأول من الحزب الأول'),
(2, 1, 4, 'Hizb 1, quarter 1');

INSERT INTO "quarter_first_ayah" ("quarter_first_ayah_id", "quarter_id", "ayah_id") VALUES
(1, 1, 1);

INSERT INTO "page" ("page_id") VALUES
(1),
(2);

INSERT INTO "ayah" ("ayah_id", "ayah_number_cont", "surah_id", "quarter_id", "masahef_id", "rewaya_id", "ayah_number", "ayah_number_hafs", "page_id", "uthmani_text", "ayah_dictation") VALUES
(1, 1, 1, 1, 1, 10, 1, '1', 1, 'بِسۡمِ ٱللَّهِ ٱلرَّحۡمَٰنِ ٱلرَّحِيمِ', 'بِسْمِ اللَّهِ الرَّحْمَنِ الرَّحِيمِ'),
(2, 2, 1, 1, 1, 10, 2, '2', 1, 'ٱلۡحَمۡدُ لِلَّهِ رَبِّ ٱلۡعَٰلَمِينَ', 'الْحَمْدُ لِلَّهِ رَبِّ الْعَالَمِينَ'),
(3, 3, 1, 1, 1, 10, 3, '3', 1, 'ٱلرَّحۡمَٰنِ ٱلرَّحِيمِ', 'الرَّحْمَنِ الرَّحِيمِ'),
(4, 4, 1, 1, 1, 10, 4, '4', 1, 'مَٰلِكِ يَوۡمِ ٱلدِّينِ', 'مَالِكِ يَوْمِ الدِّينِ'),
(5, 5, 1, 1, 1, 10, 5, '5', 1, 'إِيَّاكَ نَعۡبُدُ وَإِيَّاكَ نَسۡتَعِينُ', 'إِيَّاكَ نَعْبُدُ وَإِيَّاكَ نَسْتَعِينُ'),
(6, 6, 1, 1, 1, 10, 6, '6', 1, 'ٱهۡدِنَا ٱلصِّرَٰطَ ٱلۡمُسۡتَقِيمَ', 'اهْدِنَا الصِّرَاطَ الْمُسْتَقِيمَ'),
(7, 7, 1, 1, 1, 10, 7, '7', 1, 'صِرَٰطَ ٱلَّذِينَ أَنۡعَمۡتَ عَلَيۡهِمۡ غَيۡرِ ٱلۡمَغۡضُوبِ عَلَيۡهِمۡ وَلَا ٱلضَّآلِّينَ', 'صِرَاطَ الَّذِينَ أَنْعَمْتَ عَلَيْهِمْ غَيْرِ الْمَغْضُوبِ عَلَيْهِمْ وَلَا الضَّالِّينَ'),
(8, 8, 2, 1, 1, 10, 1, '1', 2, 'الٓمٓ', 'الم'),
(9, 9, 2, 1, 1, 10, 2, '2', 2, 'ذَٰلِكَ ٱلۡكِتَٰبُ لَا رَيۡبَۛ فِيهِۛ هُدٗى لِّلۡمُتَّقِينَ', 'ذَلِكَ الْكِتَابُ لَا رَيْبَ فِيهِ هُدًى لِلْمُتَّقِينَ'),
(10, 10, 2, 1, 1, 10, 3, '3', 2, 'ٱلَّذِينَ يُؤۡمِنُونَ بِٱلۡغَيۡبِ وَيُقِيمُونَ ٱلصَّلَوٰةَ وَمِمَّا رَزَقۡنَٰهُمۡ يُنفِقُونَ', 'الَّذِينَ يُؤْمِنُونَ بِالْغَيْبِ وَيُقِيمُونَ الصَّلَاةَ وَمِمَّا رَزَقْنَاهُمْ يُنْفِقُونَ'),
(11, 11, 2, 1, 1, 10, 4, '4', 2, 'وَٱلَّذِينَ يُؤۡمِنُونَ بِمَآ أُنزِلَ إِلَيۡكَ وَمَآ أُنزِلَ مِن قَبۡلِكَ وَبِٱلۡأٓخِرَةِ هُمۡ يُوقِنُونَ', 'وَالَّذِينَ يُؤْمِنُونَ بِمَا أُنْزِلَ إِلَيْكَ وَمَا أُنْزِلَ مِنْ قَبْلِكَ وَبِالْآخِرَةِ هُمْ يُوقِنُونَ'),
(12, 12, 2, 1, 1, 10, 5, '5', 2, 'أُوْلَٰٓئِكَ عَلَىٰ هُدٗى مِّن رَّبِّهِمۡۖ وَأُوْلَٰٓئِكَ هُمُ ٱلۡمُفۡلِحُونَ', 'أُولَئِكَ عَلَى هُدًى مِنْ رَبِّهِمْ وَأُولَئِكَ هُمُ الْمُفْلِحُونَ'),
(13, 1, 1, 1, 9, 10, 1, '1', 1, 'بِسۡمِ ٱللَّهِ ٱلرَّحۡمَٰنِ ٱلرَّحِيمِ', 'بِسْمِ اللَّهِ الرَّحْمَنِ الرَّحِيمِ'),
(14, 2, 1, 1, 9, 10, 2, '2', 1, 'ٱلۡحَمۡدُ لِلَّهِ رَبِّ ٱلۡعَٰلَمِينَ', 'الْحَمْدُ لِلَّهِ رَبِّ الْعَالَمِينَ'),
(15, 3, 1, 1, 9, 10, 3, '3', 1, 'ٱلرَّحۡمَٰنِ ٱلرَّحِيمِ', 'الرَّحْمَنِ الرَّحِيمِ'),
(16, 4, 1, 1, 9, 10, 4, '4', 1, 'مَٰلِكِ يَوۡمِ ٱلدِّينِ', 'مَالِكِ يَوْمِ الدِّينِ'),
(17, 5, 1, 1, 9, 10, 5, '5', 1, 'إِيَّاكَ نَعۡبُدُ وَإِيَّاكَ نَسۡتَعِينُ', 'إِيَّاكَ نَعْبُدُ وَإِيَّاكَ نَسْتَعِينُ'),
(18, 6, 1, 1, 9, 10, 6, '6', 1, 'ٱهۡدِنَا ٱلصِّرَٰطَ ٱلۡمُسۡتَقِيمَ', 'اهْدِنَا الصِّرَاطَ الْمُسْتَقِيمَ'),
(19, 7, 1, 1, 9, 10, 7, '7', 1, 'صِرَٰطَ ٱلَّذِينَ أَنۡعَمۡتَ عَلَيۡهِمۡ غَيۡرِ ٱلۡمَغۡضُوبِ عَلَيۡهِمۡ وَلَا ٱلضَّآلِّينَ', 'صِرَاطَ الَّذِينَ أَنْعَمْتَ عَلَيْهِمْ غَيْرِ الْمَغْضُوبِ عَلَيْهِمْ وَلَا الضَّالِّينَ'),
(20, 8, 2, 1, 9, 10, 1, '1', 2, 'الٓمٓ', 'الم'),
(21, 9, 2, 1, 9, 10, 2, '2', 2, 'ذَٰلِكَ ٱلۡكِتَٰبُ لَا رَيۡبَۛ فِيهِۛ هُدٗى لِّلۡمُتَّقِينَ', 'ذَلِكَ الْكِتَابُ لَا رَيْبَ فِيهِ هُدًى لِلْمُتَّقِينَ'),
(22, 10, 2, 1, 9, 10, 3, '3', 2, 'ٱلَّذِينَ يُؤۡمِنُونَ بِٱلۡغَيۡبِ وَيُقِيمُونَ ٱلصَّلَوٰةَ وَمِمَّا رَزَقۡنَٰهُمۡ يُنفِقُونَ', 'الَّذِينَ يُؤْمِنُونَ بِالْغَيْبِ وَيُقِيمُونَ الصَّلَاةَ وَمِمَّا رَزَقْنَاهُمْ يُنْفِقُونَ'),
(23, 11, 2, 1, 9, 10, 4, '4', 2, 'وَٱلَّذِينَ يُؤۡمِنُونَ بِمَآ أُنزِلَ إِلَيۡكَ وَمَآ أُنزِلَ مِن قَبۡلِكَ وَبِٱلۡأٓخِرَةِ هُمۡ يُوقِنُونَ', 'وَالَّذِينَ يُؤْمِنُونَ بِمَا أُنْزِلَ إِلَيْكَ وَمَا أُنْزِلَ مِنْ قَبْلِكَ وَبِالْآخِرَةِ هُمْ يُوقِنُونَ'),
(24, 12, 2, 1, 9, 10, 5, '5', 2, 'أُوْلَٰٓئِكَ عَلَىٰ هُدٗى مِّن رَّبِّهِمۡۖ وَأُوْلَٰٓئِكَ هُمُ ٱلۡمُفۡلِحُونَ', 'أُولَئِكَ عَلَى هُدًى مِنْ رَبِّهِمْ وَأُولَئِكَ هُمُ الْمُفْلِحُونَ');

INSERT INTO "ayah_madina" ("ID", "line_number", "page_id", "surah_id", "Type", "ayah_number", "ayaNumberInHafs", "Text", "Masahef_id", "fontName") VALUES
(1, 1, 1, 1, 0, 0, '0', 'سورة الفاتحة', 1, 'QCF_P001'),
(2, 2, 1, 1, 1, 1, '1', 'بِسۡمِ ٱللَّهِ ٱلرَّحۡمَٰنِ ٱلرَّحِيمِ ۝', 1, 'QCF_P001'),
(3, 3, 1, 1, 1, 2, '2', 'ٱلۡحَمۡدُ لِلَّهِ رَبِّ ٱلۡعَٰلَمِينَ ۝', 1, 'QCF_P001'),
(4, 4, 1, 1, 1, 3, '3', 'ٱلرَّحۡمَٰنِ ٱلرَّحِيمِ ۝', 1, 'QCF_P001'),
(5, 4, 1, 1, 1, 4, '4', 'مَٰلِكِ يَوۡمِ ٱلدِّينِ ۝', 1, 'QCF_P001'),
(6, 5, 1, 1, 1, 5, '5', 'إِيَّاكَ نَعۡبُدُ وَإِيَّاكَ نَسۡتَعِينُ ۝', 1, 'QCF_P001'),
(7, 5, 1, 1, 1, 6, '6', 'ٱهۡدِنَا', 1, 'QCF_P001'),
(8, 6, 1, 1, 1, 6, '6', 'ٱلصِّرَٰطَ ٱلۡمُسۡتَقِيمَ ۝', 1, 'QCF_P001'),
(9, 6, 1, 1, 1, 7, '7', 'صِرَٰطَ ٱلَّذِينَ أَنۡعَمۡتَ', 1, 'QCF_P001'),
(10, 7, 1, 1, 1, 7, '7', 'عَلَيۡهِمۡ غَيۡرِ ٱلۡمَغۡضُوبِ عَلَيۡهِمۡ', 1, 'QCF_P001'),
(11, 8, 1, 1, 1, 7, '7', 'وَلَا ٱلضَّآلِّينَ ۝', 1, 'QCF_P001'),
(12, 1, 2, 2, 0, 0, '0', 'سورة البقرة', 1, 'QCF_P002'),
(13, 2, 2, 2, 4, 0, '0', 'بِسۡمِ ٱللَّهِ ٱلرَّحۡمَٰنِ ٱلرَّحِيمِ', 1, 'QCF_P002'),
(14, 3, 2, 2, 1, 1, '1', 'الٓمٓ ۝', 1, 'QCF_P002'),
(15, 3, 2, 2, 1, 2, '2', 'ذَٰلِكَ ٱلۡكِتَٰبُ لَا رَيۡبَۛ فِيهِۛ هُدٗى لِّلۡمُتَّقِينَ ۝', 1, 'QCF_P002'),
(16, 4, 2, 2, 1, 3, '3', 'ٱلَّذِينَ يُؤۡمِنُونَ بِٱلۡغَيۡبِ وَيُقِيمُونَ ٱلصَّلَوٰةَ وَمِمَّا', 1, 'QCF_P002'),
(17, 5, 2, 2, 1, 3, '3', 'رَزَقۡنَٰهُمۡ يُنفِقُونَ ۝', 1, 'QCF_P002'),
(18, 5, 2, 2, 1, 4, '4', 'وَٱلَّذِينَ يُؤۡمِنُونَ بِمَآ أُنزِلَ إِلَيۡكَ', 1, 'QCF_P002'),
(19, 6, 2, 2, 1, 4, '4', 'وَمَآ أُنزِلَ مِن قَبۡلِكَ وَبِٱلۡأٓخِرَةِ هُمۡ يُوقِنُونَ ۝', 1, 'QCF_P002'),
(20, 6, 2, 2, 1, 5, '5', 'أُوْلَٰٓئِكَ', 1, 'QCF_P002'),
(21, 7, 2, 2, 1, 5, '5', 'عَلَىٰ هُدٗى مِّن رَّبِّهِمۡۖ وَأُوْلَٰٓئِكَ هُمُ ٱلۡمُفۡلِحُونَ ۝', 1, 'QCF_P002'),
(22, 1, 1, 1, 0, 0, '0', 'سورة الفاتحة', 2, 'QCF2001'),
(23, 2, 1, 1, 1, 1, '1', 'بِسۡمِ ٱللَّهِ ٱلرَّحۡمَٰنِ ٱلرَّحِيمِ ۝', 2, 'QCF2001'),
(24, 3, 1, 1, 1, 2, '2', 'ٱلۡحَمۡدُ لِلَّهِ رَبِّ ٱلۡعَٰلَمِينَ ۝', 2, 'QCF2001'),
(25, 4, 1, 1, 1, 3, '3', 'ٱلرَّحۡمَٰنِ ٱلرَّحِيمِ ۝', 2, 'QCF2001'),
(26, 4, 1, 1, 1, 4, '4', 'مَٰلِكِ يَوۡمِ ٱلدِّينِ ۝', 2, 'QCF2001'),
(27, 5, 1, 1, 1, 5, '5', 'إِيَّاكَ نَعۡبُدُ وَإِيَّاكَ نَسۡتَعِينُ ۝', 2, 'QCF2001'),
(28, 5, 1, 1, 1, 6, '6', 'ٱهۡدِنَا', 2, 'QCF2001'),
(29, 6, 1, 1, 1, 6, '6', 'ٱلصِّرَٰطَ ٱلۡمُسۡتَقِيمَ ۝', 2, 'QCF2001'),
(30, 6, 1, 1, 1, 7, '7', 'صِرَٰطَ ٱلَّذِينَ أَنۡعَمۡتَ', 2, 'QCF2001'),
(31, 7, 1, 1, 1, 7, '7', 'عَلَيۡهِمۡ غَيۡرِ ٱلۡمَغۡضُوبِ عَلَيۡهِمۡ', 2, 'QCF2001'),
(32, 8, 1, 1, 1, 7, '7', 'وَلَا ٱلضَّآلِّينَ ۝', 2, 'QCF2001'),
(33, 1, 2, 2, 0, 0, '0', 'سورة البقرة', 2, 'QCF2002'),
(34, 2, 2, 2, 4, 0, '0', 'بِسۡمِ ٱللَّهِ ٱلرَّحۡمَٰنِ ٱلرَّحِيمِ', 2, 'QCF2002'),
(35, 3, 2, 2, 1, 1, '1', 'الٓمٓ ۝', 2, 'QCF2002'),
(36, 3, 2, 2, 1, 2, '2', 'ذَٰلِكَ ٱلۡكِتَٰبُ لَا رَيۡبَۛ فِيهِۛ هُدٗى لِّلۡمُتَّقِينَ ۝', 2, 'QCF2002'),
(37, 4, 2, 2, 1, 3, '3', 'ٱلَّذِينَ يُؤۡمِنُونَ بِٱلۡغَيۡبِ وَيُقِيمُونَ ٱلصَّلَوٰةَ وَمِمَّا', 2, 'QCF2002'),
(38, 5, 2, 2, 1, 3, '3', 'رَزَقۡنَٰهُمۡ يُنفِقُونَ ۝', 2, 'QCF2002'),
(39, 5, 2, 2, 1, 4, '4', 'وَٱلَّذِينَ يُؤۡمِنُونَ بِمَآ أُنزِلَ إِلَيۡكَ', 2, 'QCF2002'),
(40, 6, 2, 2, 1, 4, '4', 'وَمَآ أُنزِلَ مِن قَبۡلِكَ وَبِٱلۡأٓخِرَةِ هُمۡ يُوقِنُونَ ۝', 2, 'QCF2002'),
(41, 6, 2, 2, 1, 5, '5', 'أُوْلَٰٓئِكَ', 2, 'QCF2002'),
(42, 7, 2, 2, 1, 5, '5', 'عَلَىٰ هُدٗى مِّن رَّبِّهِمۡۖ وَأُوْلَٰٓئِكَ هُمُ ٱلۡمُفۡلِحُونَ ۝', 2, 'QCF2002');

INSERT INTO "audio_reciters" ("audio_reciters_id", "ID", "name", "language_id", "rewaya_id", "rewaya_short_name", "short_name", "tracks_base_url", "image_url", "order_number", "is_active", "is_deleted") VALUES
(1, 1, 'مشاري راشد العفاسي', 1, '10', 'حفص', 'alafasy', 'http://127.0.0.1:5080/files/audio/alafasy', NULL, 1, 1, 0),
(2, 2, 'العيون الكوشي', 1, '2', 'ورش', 'koshi', 'http://127.0.0.1:5080/files/audio/koshi', NULL, 2, 1, 0),
(1001, 1001, 'الترجمة الصوتية الإنجليزية', 1, '10', 'حفص', 'voiceen', 'http://127.0.0.1:5080/files/audio/voiceen', NULL, 3, 1, 0);

INSERT INTO "audio_reciters_trans_name" ("audio_reciters_trans_name_id", "languages_id", "reciter_id", "reciter_translated_name") VALUES
(1, 1, 1, 'مشاري راشد العفاسي'),
(2, 4, 1, 'Mishary Rashid Alafasy'),
(3, 1, 2, 'العيون الكوشي'),
(4, 4, 2, 'Al-Ayoun Al-Kouchi');

INSERT INTO "audio_tracks" ("audio_tracks_id", "surah_id", "audio_reciters_id", "url") VALUES
(1, 1, 1, 'http://127.0.0.1:5080/files/audio/alafasy/001.mp3'),
(2, 2, 1, 'http://127.0.0.1:5080/files/audio/alafasy/002.mp3'),
(3, 1, 2, 'http://127.0.0.1:5080/files/audio/koshi/001.mp3'),
(4, 2, 2, 'http://127.0.0.1:5080/files/audio/koshi/002.mp3'),
(5, 1, 1001, 'http://127.0.0.1:5080/files/audio/voiceen/001.mp3'),
(6, 2, 1001, 'http://127.0.0.1:5080/files/audio/voiceen/002.mp3');

INSERT INTO "audio_timing" ("audio_timing_id", "surah_id", "time_of_end", "ayah_id", "audio_tracks_id") VALUES
(14, 1, 0, 0, 1),
(1, 1, 6490, 1, 1),
(2, 1, 11580, 2, 1),
(3, 1, 15910, 3, 1),
(4, 1, 20590, 4, 1),
(5, 1, 26960, 5, 1),
(6, 1, 31640, 6, 1),
(7, 1, 45500, 7, 1),
(8, 2, 6400, 0, 2),
(9, 2, 12000, 1, 2),
(10, 2, 21500, 2, 2),
(11, 2, 32000, 3, 2),
(12, 2, 45000, 4, 2),
(13, 2, 55000, 5, 2),
(15, 1, 0, 0, 5),
(16, 1, 6490, 1, 5),
(17, 1, 11580, 2, 5),
(18, 1, 15910, 3, 5),
(19, 1, 20590, 4, 5),
(20, 1, 26960, 5, 5),
(21, 1, 31640, 6, 5),
(22, 1, 45500, 7, 5),
(23, 2, 6400, 0, 6),
(24, 2, 12000, 1, 6),
(25, 2, 21500, 2, 6),
(26, 2, 32000, 3, 6),
(27, 2, 45000, 4, 6),
(28, 2, 55000, 5, 6);

INSERT INTO "reciters_without_timings" ("reciters_without_timings_id", "ID", "langauge_id", "rewaya_id", "reciter_name", "rewaya_short_name", "mushaf_base_url") VALUES
(1, 1, 1, 10, 'عبد الباسط عبد الصمد', 'حفص', 'http://127.0.0.1:5080/files/audio/abdulbasit'),
(2, 2, 4, 10, 'Abdul Basit Abdul Samad', 'Hafs', 'http://127.0.0.1:5080/files/audio/abdulbasit');

INSERT INTO "category" ("category_id", "parent_id", "sort_order", "num_direct_children", "num_all_children", "num_direct_books", "num_direct_active_books", "num_all_books", "num_all_active_books", "level", "active") VALUES
(3, NULL, 1, 0, 0, 1, 1, 1, 1, 1, 1),
(304, NULL, 2, 1, 1, 0, 0, 1, 1, 1, 1),
(306, NULL, 3, 0, 0, 1, 1, 1, 1, 1, 1),
(10001, 304, 1, 0, 0, 1, 1, 1, 1, 2, 1);

INSERT INTO "category_translation" ("category_translation_id", "category_id", "languages_id", "category", "parent_id") VALUES
(1, 10001, 1, 'كتب التفسير', 1),
(2, 3, 1, 'علوم القرآن', 3);

INSERT INTO "Books" ("books_id", "Type", "Lang", "Pages_Count", "Title", "Version", "Description", "CaverColor1", "CaverColor2", "is_free", "Author_Name", "Category_Id", "Category_Name", "Text_Url", "Text_Size", "PDF_Url", "PDF_Size", "Source", "Download_Status", "Created_At", "Updated_At", "Published_At", "Parts_Count", "IsLink_Moshaf") VALUES
(500121, 1, 'ar', 604, 'التفسير الميسر', 1, 'تفسير مختصر للقرآن الكريم أعدته نخبة من العلماء، يوضح معنى كل آية بعبارة سهلة.', '#1B5E20', '#A5D6A7', 1, 'نخبة من العلماء', 10001, 'كتب التفسير', 'EAAAADW4vXUn/uQV21Xv4V5PURvxZSOK7dFUqV3h95GL3dxR0sd2B7u4T6TpYcVYHfAFZ8ocZMQ+NUMw2zsM/2DagSXHDpAiC1EFJL2ZeLZkyPZW', '1048576', NULL, NULL, NULL, 0, '2024-01-01 00:00:00', '2024-01-01 00:00:00', '2024-01-01 00:00:00', 1, 1),
(500201, 2, 'en', 604, 'Saheeh International', 1, 'English translation of the meanings of the Quran.', '#0D47A1', '#90CAF9', 1, 'Saheeh International', 306, 'Translations', 'EAAAAObFUplwZXhRaqj4no5K2FMxh7rik03CyMXS1I0tAtERpkmJvC/7Mp338rSCq7zseWaaTBR3N3xjiKP7MCFqp147QzUuX3L7Sy9GM7fIwCSh', '1048576', NULL, NULL, NULL, 0, '2024-01-01 00:00:00', '2024-01-01 00:00:00', '2024-01-01 00:00:00', 1, 1),
(600001, 3, 'ar', 120, 'مدخل إلى علوم القرآن', 1, 'مدخل موجز إلى علوم القرآن: نزوله وجمعه وترتيبه وأسباب النزول والمكي والمدني.', '#4E342E', '#D7CCC8', 1, 'مناع القطان', 3, 'علوم القرآن', 'EAAAACnYawQiPHfol9VdkoPcku8b2tzKWi5tWv715KvUk0hTiFqN8Q2f7mLRzHdB1T7PU3kVWZaKVGqiZ4Kh9Le93tvi1Ldi1BoyVSdqSShTSlx7', '524288', 'EAAAAKR+5p89ce+Q4ra9awNJxg+vYQhzC/C+dung4Hc5/yg5o/YIIc/8uhYkb/fDfPyDj+XgVAdYgcOpmHGoAXwQXW47Da2VImHHfvJOTuGE673F', '585', NULL, 0, '2024-01-01 00:00:00', '2024-01-01 00:00:00', '2024-01-01 00:00:00', 1, 0);

INSERT INTO "books_category" ("books_category_id", "books_id", "category_id") VALUES
(1, 500121, 10001),
(2, 500201, 306),
(3, 600001, 3);

INSERT INTO "tafseer_maudoi" ("tafseer_maudoi_Id", "Is_arabic_jazaeriExplanation", "surah_id", "verse_range", "color_id", "text") VALUES
(1, 0, 1, '1|4', 1, 'الثناء على الله تعالى وحمده وتمجيده، وأنه رب العالمين المالك ليوم الجزاء.'),
(2, 0, 1, '5|5', 2, 'إفراد الله تعالى بالعبادة وطلب العون منه وحده.'),
(3, 0, 1, '6|7', 3, 'سؤال الهداية إلى الصراط المستقيم، صراط المنعم عليهم، والتبرؤ من طريق المغضوب عليهم والضالين.'),
(4, 1, 1, '1|4', 1, 'يعلم الله عباده أن يبدؤوا بحمده والثناء عليه بما هو أهله.'),
(5, 1, 1, '5|7', 2, 'يعلم الله عباده كيف يعبدونه ويستعينون به ويسألونه الهداية.');

COMMIT;
