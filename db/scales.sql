/* The truck-scales database that ScalesDbAccess reads: the registration journal and the weighing events. */
create table SP_TYPEVENTS_REG (
    CODE integer not null primary key,
    NAME varchar(100)
);

create table SP_EVENTS_REG (
    CODE integer not null primary key,
    NAME varchar(100),
    TYPEVENS_REG integer
);

create table SP_REG (
    CODE integer not null primary key,
    "DATE" date,
    "TIME" time,
    EVENS_REG integer,
    COMMENTS varchar(255),
    MASSA numeric(15,2),
    "USER" varchar(100),
    VESYNAME varchar(100),
    COMP varchar(100),
    DATETIME_UPDATE timestamp,
    GRAPHIC_VES blob sub_type 0,
    GRAPHIC_OSY blob sub_type 0
);

create table EVENTS (
    CODE integer not null primary key,
    DOC varchar(50),
    TYP_EVENT integer,
    "DATE" date,
    "TIME" time,
    IDFIRMA integer,
    FIRMA varchar(100),
    IDFIRMA_POL integer,
    FIRMA_POL varchar(100),
    ID_PUNKT_OTPR integer,
    PUNKT_OTPR varchar(100),
    ID_PUNKT_NAZN integer,
    PUNKT_NAZN varchar(100),
    IDGRUZ integer,
    GRUZ_NAME varchar(100),
    IDVODITEL integer,
    STRVODITEL varchar(100),
    DOC_NUMB varchar(50),
    DOC_DATE date,
    DOC_TARA numeric(15,2),
    DOC_BRUTTO numeric(15,2),
    DOC_NETTO numeric(15,2),
    IDMARKA_TS integer,
    MARKA_TS varchar(100),
    NOMER_TS varchar(20),
    REGION_TS varchar(10),
    NOMER_PR varchar(20),
    REGION_PR varchar(10),
    USER_BASA varchar(100),
    TYP_TARA_NAME varchar(100),
    TARA numeric(15,2),
    DATE_TARA date,
    TIME_TARA time,
    TYP_BRUTTO_NAME varchar(100),
    BRUTTO numeric(15,2),
    DATE_BRUTTO date,
    TIME_BRUTTO time,
    NETTO numeric(15,2),
    ENABLE integer,
    VESYNAME varchar(100),
    DATETIME_UPDATE timestamp,
    GRAPHIC_VES blob sub_type 0,
    GRAPHIC_OSY blob sub_type 0,
    GRAPHIC_VES_2 blob sub_type 0,
    GRAPHIC_OSY_2 blob sub_type 0
);
